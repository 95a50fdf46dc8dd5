/*
 * Places event locations on the world map. Both CreateLocation overloads follow the same path.
 * They read the event's display name from its prefab, build a LocationStatus and then a spawner,
 * and call FinishLocation, which hooks the status to turn begins, marks the map tile as evented
 * and registers the status with the spawn manager. The overloads differ only in the spawner: a
 * ConditionalLocationEventSpawner when a StoryActionLocationChanger is given, otherwise a
 * LocationEventSpawner built from the prefab's EventData.
 */
using UnityEngine;

public class LocationFactory {
	public static WorldMap _worldMap;
	public static EnemyUnitSpawnManager _spawnManager;
	public static TurnManager _turnManager;

	private static string GetEventDisplayName(string eventName) {
		// Resources.Load returns null when no asset exists at the path, and the as-cast gives null
		// for a non-GameObject. Either way, an unknown event name ends in a NullReferenceException
		// on GetComponent.
		GameObject eventPrefab = Resources.Load("Events/" + eventName) as GameObject;
		EventData eventData = eventPrefab.GetComponent<EventData>();
		return eventData._eventName;
	}

	private static LocationStatus GetLocationStatus(bool doesAllowUnitSpawns, Vector2 position, Texture locationTexture,
	                                                    string eventDisplayName, CombatEncounterData.EncounterDifficulty difficulty) {
		LocationStatus locationStatus = new LocationStatus(doesAllowUnitSpawns, position, _worldMap, locationTexture, eventDisplayName, difficulty);
		return locationStatus;
	}

	private static ConditionalLocationEventSpawner CreateConditionalEventSpawner(string defaultEventName,
	                                                                                   StoryActionLocationChanger action, LocationStatus locationStatus) {
		ConditionalLocationEventSpawner spawner = new ConditionalLocationEventSpawner(defaultEventName, action, locationStatus);
		return spawner;
	}

	private static void FinishLocation(LocationStatus locationStatus, IEventSpawning spawner, Vector2 position, Texture locationTexture,
	                                    string eventDisplayName, CombatEncounterData.EncounterDifficulty difficulty) {
		_turnManager.RegisterToTurnBeginEvent(locationStatus.EndTurn);
		// The position components are truncated to ints, so (3.7, 2.0) marks tile (3, 2). The
		// label is "Difficulty: " followed by the enum value's ToString.
		_worldMap.SetPositionToEvented((int)position.x, (int)position.y, locationTexture, spawner, eventDisplayName, "Difficulty: "+difficulty);
		_spawnManager.RegisterLocationStatus(locationStatus);
	}

	public static void CreateLocation(Vector2 position, string defaultEventName, StoryActionLocationChanger action, 
	                                      Texture locationTexture, bool doesAllowUnitSpawns, 
	                                      CombatEncounterData.EncounterDifficulty difficulty) {
		string eventDisplayName = GetEventDisplayName(defaultEventName);
		LocationStatus locationStatus = GetLocationStatus(doesAllowUnitSpawns, position, locationTexture, eventDisplayName, difficulty);
		IEventSpawning spawner = CreateConditionalEventSpawner(defaultEventName, action, locationStatus);
		FinishLocation(locationStatus, spawner, position, locationTexture, eventDisplayName, difficulty);
	}

	private static LocationEventSpawner CreateLocationEventSpawner(string eventName, LocationStatus locationStatus) {
		// This loads the same prefab that GetEventDisplayName already loaded for this name, and a
		// missing asset fails in the same way.
		GameObject eventPrefab = Resources.Load("Events/" + eventName) as GameObject;
		EventData eventData = eventPrefab.GetComponent<EventData>();
		return new LocationEventSpawner(eventData, locationStatus);
	}

	public static void CreateLocation(Vector2 position, string eventName, Texture locationTexture, bool doesAllowUnitSpawns, 
	                                  CombatEncounterData.EncounterDifficulty difficulty) {
		string eventDisplayName = GetEventDisplayName(eventName);
		LocationStatus locationStatus = GetLocationStatus(doesAllowUnitSpawns, position, locationTexture, eventDisplayName, difficulty);
		IEventSpawning spawner = CreateLocationEventSpawner(eventName, locationStatus);
		FinishLocation(locationStatus, spawner, position, locationTexture, eventDisplayName, difficulty);
	}

}
