using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Creates random locations at different difficulties.
/// </summary>
public class LocationManager
{
	#region Fields

	#region Constants

	/// <summary>
	/// Random.value is never below 0, so at this value difficulty never upgrades.
	/// </summary>
	private const float kChanceToUpgrade = 0.0f;

	#endregion

	#region Private

	/// <summary>
	/// Indexed by the difficulty enum's integer value, which must run from 0 without gaps to stay
	/// in range.
	/// </summary>
	private List<LocationData>[] _locationsByDifficulty;

	#endregion

	#region Static

	/// <summary>
	/// Must be set before any location is created.
	/// </summary>
	public static WorldMap _worldMap;

	#endregion

	#region Public

	private Dictionary<LocationData, StoryActionLocationChanger> _overwrittenLocationEvents = new Dictionary<LocationData, StoryActionLocationChanger>();

	#endregion

	#endregion

	#region Constructors

	private LocationManager()
	{
		CreateLocationData();
	}

	#endregion

	#region Getters/Setters

	/// <summary>
	/// Created on first access, which loads every location prefab from Resources.
	/// </summary>
	private static LocationManager _instance = null;
	public static LocationManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LocationManager();
			}
			return _instance;
		}
	}

	#endregion

	#region Functions

	#region Public

	private void CreateLocationData()
	{
		int numDifficulties = Enum.GetValues (typeof(CombatEncounterData.EncounterDifficulty)).Length;
		_locationsByDifficulty = new List<LocationData>[numDifficulties];
		for(int i = 0; i < numDifficulties; i++)
		{
			_locationsByDifficulty[i] = new List<LocationData>();
		}

		SetupLocations();
	}

	/// <summary>
	/// Loads in all prefabs that are locations and adds them into the _locationsByDifficulty
	/// list.
	/// </summary>
	private void SetupLocations()
	{
		UnityEngine.Object [] prefabs = Resources.LoadAll("Locations", typeof(GameObject));
		foreach(UnityEngine.Object obj in prefabs)
		{
			// Get the GameObject.
			GameObject go = obj as GameObject;
			
			// Get the LocationData off the GameObject and ask it to deal with it.
			LocationData ld = go.GetComponent<LocationData>();
			// Only prefabs marked for random placement enter the pools; others are loaded by name.
			if(ld._canRandomlyPlace)
			{
				SetupLocationByDifficulty(ld);
			}
		}
	}

	/// <summary>
	/// Puts the prefab and its name into the dictionary by difficulty.
	/// </summary>
	private void SetupLocationByDifficulty(LocationData locationData)
	{
		_locationsByDifficulty[(int)locationData._difficulty].Add(locationData);
	}

	public void OverwriteLocationEvent(string locationName, StoryActionLocationChanger action)
	{
		GameObject g = Resources.Load("Locations/" + locationName) as GameObject;
		LocationData l = g.GetComponent<LocationData>();
		// Keyed by the prefab's component; a later call for the same location replaces the earlier
		// action.
		_overwrittenLocationEvents[l] = action;
	}

	/// <summary>
	/// Creates a random location based on its difficulty.
	/// </summary>
	/// <param name="difficulty">Difficulty.</param>
	public void CreateRandomLocationByDifficulty(int x, int y, CombatEncounterData.EncounterDifficulty difficulty)
	{
		difficulty = PossiblyModifyDifficulty(difficulty);

		List<LocationData> locations = _locationsByDifficulty[(int)difficulty];

		// An empty pool logs an error and places nothing.
		if(locations.Count <= 0)
		{
			Debug.LogError("No locations at difficulty " + difficulty + ". Failed to place random location.");
			return;
		}
		LocationData locationData = GetWeightedLocation(locations);

		SetupLocationData(locationData, x, y, difficulty);
	}

	private void SetupLocationData(LocationData location, int x, int y, CombatEncounterData.EncounterDifficulty difficulty)
	{
		if (_overwrittenLocationEvents.ContainsKey(location))
		{
			location.SetupLocation(x, y, _worldMap, _overwrittenLocationEvents[location], difficulty);
		}
		else
		{
			location.SetupLocation(x, y, _worldMap, difficulty);
		}
	}

	/// <summary>
	/// Will potentially increase the difficulty of the location we're going to spawn.
	/// </summary>
	/// <returns>A possibly higher difficulty.</returns>
	/// <param name="difficulty">Difficulty.</param>
	private CombatEncounterData.EncounterDifficulty PossiblyModifyDifficulty(CombatEncounterData.EncounterDifficulty difficulty)
	{
		// Insane is never raised, so the +1 below cannot leave the enum's range from it.
		if(difficulty == CombatEncounterData.EncounterDifficulty.Insane)
		{
			return difficulty;
		}
		if(UnityEngine.Random.value < kChanceToUpgrade)
		{
			difficulty = difficulty + 1;
		}

		return difficulty;
	}

	private LocationData GetWeightedLocation(List<LocationData> locations)
	{
		List<int> weights = new List<int>();
		
		foreach (LocationData ld in locations)
		{
			weights.Add(ld._appearWeight);
		}
		
		// Returns an index into weights, which follow the same order as locations.
		int location = DecisionMaker.MakeWeightedDecision(weights);
		
		return locations[location];
	}

	/// <summary>
	/// Creates the capital city at a specific x, y location.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void CreateCapitalCityAtLocation(int x, int y)
	{
		GameObject go = Resources.Load("Locations/CapitalCity") as GameObject;
		LocationData ld = go.GetComponent<LocationData>();
		
		SetupLocationData(ld, x, y, CombatEncounterData.EncounterDifficulty.Insane);

		_worldMap.SetCapitalCityLocation(Grid.GetUpperLevelGridPosition(x, y));
		_worldMap.ActivateTilesNearPosition(x, y, 5.1f);
	}

	#endregion

	#endregion
}
