/*
 * Places up to seven cities on random non-beach points of large islands, keeping them at least 10
 * apart. It marks each point as a City garnish on the world map and then initialises each
 * AICityController with the full city list. CreateInitialCities must run before
 * GetRandomCityLocation.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityManager 
{
    private const int kMinimumIslandCitySize = 1500;
    
    private const int kNumCities = 7;
    private const int kMinimumDistanceBetweenCities = 10;

    private readonly WorldMap _map;
    private MapData _mapData;
    private MagicWorldPathfinding _pathfinding;
    
    private List <Vector2> _cityLocations;
    private List <CityController> _cities;
    private TurnManager _turnManager;

    public CityManager (WorldMap map, MapData data, MagicWorldPathfinding pathfinding, TurnManager turnManager)
    {
        _map = map;
        _mapData = data;
        _pathfinding = pathfinding;
        _turnManager = turnManager;
    }

    public bool CreateInitialCities ()
    {
        _cityLocations = new List <Vector2> ();
        _cities = new List <CityController> ();
        List <List<Vector2>> appropriateIslands = _mapData.GetIslandsGreaterThanSizeOf (kMinimumIslandCitySize);

        if (appropriateIslands.Count == 0)
        {
            return false;
        }

        // Only failed attempts count against the 100. The loop therefore ends after seven
        // successes or 100 failures, and it can leave fewer than seven cities while still
        // returning true.
        int numAttempts = 100;
        while (_cityLocations.Count < kNumCities && numAttempts > 0)
        {
            if (!AttemptToAddRandomCityLocation(appropriateIslands))
            {
                numAttempts--;
            }
        }
        
        foreach (Vector2 loc in _cityLocations)
        {
            _map.SetGarnishTypeAtPoint ((int)loc.x, (int)loc.y, GarnishType.City);
        }
        
        SetupCities ();

        return true;
    }

    bool AttemptToAddRandomCityLocation (List<List<Vector2>> appropriateIslands)
    {
        List <Vector2> locationList = appropriateIslands [Random.Range (0, appropriateIslands.Count)];

        int safety = 50;
        Vector2 chosenLocation;
        do 
        {
            // safety drops before it is checked, so at most 49 points are drawn, 50 down to 1; if
            // every draw lands on a beach the attempt fails.
            safety--;
            if (safety <= 0)
            {
                return false;
            }
            chosenLocation = locationList [Random.Range (0, locationList.Count)];
        } while (_map.IsBeach ((int)chosenLocation.x, (int)chosenLocation.y));

        // Distance is Euclidean: a point at (6,8) against a city at (0,0) is exactly 10 and
        // passes, (6,7) is about 9.2 and fails, and a repeated point is 0 and fails.
        if (!IsFarEnoughFromAllCities (chosenLocation))
        {
            return false;
        }

        _cityLocations.Add (chosenLocation);
        CityController city = new AICityController (_turnManager, _map, _pathfinding);
        _cities.Add (city);
        city.GraphPosition = chosenLocation;
        return true;
    }

    bool IsFarEnoughFromAllCities (Vector2 position)
    {
        foreach (Vector2 cityLoc in _cityLocations)
        {
            Vector2 delta = cityLoc - position;
            if (delta.magnitude < kMinimumDistanceBetweenCities)
            {
                return false;
            }
        }
        return true;
    }

    public Vector2 GetRandomCityLocation ()
    {
        // At least one city must exist, because indexing an empty list throws.
        return _cityLocations [Random.Range (0, _cityLocations.Count)];
    }

    void SetupCities ()
    {
        foreach (CityController city in _cities) 
        {
            // Every city receives the same shared list, itself included.
            city.Init (_cities);
        }
    }
}
