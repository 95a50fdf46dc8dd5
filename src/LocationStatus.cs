/*
 * Holds one map location's fixed data and its state. The fixed data is the grid position, an
 * art-space position computed from it, a texture, a display name, an encounter difficulty and
 * whether enemies may spawn there. OpenLocation, CaptureLocation and DestroyLocation each set the
 * state and apply the matching change to the world-map tile at the same grid cell. EndTurn passes
 * the turn on to each building in _availableBuildings.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationStatus
{
    private const int kBuildingChoices = 3;
    private const int kBuildingOptions = 1;

    private bool _doesAllowUnitSpawns;
    private Vector2 _position;
    private WorldMap _worldMap;
    private List<IBuilding> _availableBuildings = new List<IBuilding>();
    /// <summary>
    /// Open is the first enum member and so the default. A new location reports IsLocationOpen as
    /// true before OpenLocation has run, though the map tile has not been opened.
    /// </summary>
    private LocationState _locationState;
    private Texture _myTexture;
    private Vector2 _worldPosition;
    private string _displayName;
    private CombatEncounterData.EncounterDifficulty _difficulty;

    public LocationStatus(bool doesAllowUnitSpawns
                        , Vector2 position
                        , WorldMap worldMap
                        , Texture myTexture
                        , string displayName
                        , CombatEncounterData.EncounterDifficulty difficulty)
    {
        _difficulty = difficulty;
        _doesAllowUnitSpawns = doesAllowUnitSpawns;
        _position = position;
        _worldMap = worldMap;
        _myTexture = myTexture;
        _displayName = displayName;
        // Computed once from the grid position, with each coordinate truncated by the int cast, so
        // (2.7, 3.2) maps to cell (2, 3).
        _worldPosition = Grid.GetArtGridPosition((int)position.x, (int)position.y);
    }

    public bool DoesAllowUnitSpawns
    {
        get
        {
            return _doesAllowUnitSpawns;
        }
    }

    /// <summary>
    /// Grid coordinates. EnemyUnitSpawnManager measures player distance and teleports spawned
    /// enemies with these, not with WorldPosition.
    /// </summary>
    public Vector2 Position
    {
        get
        {
            return _position;
        }
    }

    public Vector2 WorldPosition
    {
        get
        {
            return _worldPosition;
        }
    }

    public string DisplayName
    {
        get
        {
            return _displayName;
        }
    }

    public CombatEncounterData.EncounterDifficulty Difficulty
    {
        get
        {
            return _difficulty;
        }
    }

    #region State Methods
    public void OpenLocation()
    {
        _locationState = LocationState.Open;
        // The world map is addressed with the same truncated cell used for WorldPosition.
        _worldMap.OpenTileAtPosition((int)_position.x, (int)_position.y);
    }

    public void CaptureLocation()
    {
        _locationState = LocationState.Captured;
        _worldMap.TurnFlagOnPosition((int)_position.x, (int)_position.y);
    }

    public void DestroyLocation()
    {
        _locationState = LocationState.Destroyed;
        _worldMap.DestroyTileAtPosition((int)_position.x, (int)_position.y);
    }
    #endregion

    public bool IsLocationOpen()
    {
        return _locationState == LocationState.Open;
    }

    public bool IsLocationCaptured()
    {
        return _locationState == LocationState.Captured;
    }

    public bool IsLocationDestroyed()
    { 
        return _locationState == LocationState.Destroyed;         
    }
    
    public Texture GetMyTexture()
    {
        return _myTexture;
    }

    public void EndTurn()
    {
        foreach (IBuilding building in _availableBuildings)
        {
            building.EndTurn();
        }
    }
    
    /// <summary>
    /// Each location holds one of the three states, since every state method overwrites the field.
    /// </summary>
    public enum LocationState
    {
        Open,
        Captured,
        Destroyed
    }
    
}
