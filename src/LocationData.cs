using UnityEngine;

/// <summary>
/// A location prefab: where map generation may place it, how often, and the event, art and
/// raid-party spawning it gets when placed.
/// </summary>
public class LocationData : MonoBehaviour
{
	public bool _canRandomlyPlace = true;
	public CombatEncounterData.EncounterDifficulty _difficulty;
	public int _appearWeight = 1;
	public string _eventName;
	public Texture _locationTexture;
	public bool _doesAllowUnitSpawns = true;

	/// <summary>
	/// The map is the one LocationFactory was registered with.
	/// </summary>
	public void SetupLocation(int x, int y, WorldMap worldMap, CombatEncounterData.EncounterDifficulty difficulty)
	{
		LocationFactory.CreateLocation(new Vector2(x, y), _eventName, _locationTexture, _doesAllowUnitSpawns, difficulty);
	}

	/// <summary>
	/// The story action may replace this location's event once it is activated.
	/// </summary>
	public void SetupLocation(int x, int y, WorldMap worldMap, StoryActionLocationChanger locationChanger, CombatEncounterData.EncounterDifficulty difficulty)
	{
		LocationFactory.CreateLocation(new Vector2(x, y), _eventName, locationChanger, _locationTexture, _doesAllowUnitSpawns, difficulty);
	}
}
