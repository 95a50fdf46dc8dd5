/*
 * Holds the world grid's size and answers map queries by forwarding to a WorldMapCreator, while
 * pushing changes to the tile visuals through an optional TileManager. Init must be called first:
 * it creates the creator, sets the size and registers this map with FactoryRegistrationManager.
 * Visual updates are skipped when no TileManager was given, so the map can run without tiles,
 * except for the activation methods near the end, which need one.
 */
using UnityEngine;

public class WorldMap {
	const int kSpawnOffsetFromEdge = 6;

	TileManager _tileManager;

	WorldMapCreator _mapCreator;

	Vector3 _capitalCityLocation;

	/// <summary>
	/// These defaults hold only until Init replaces them.
	/// </summary>
	int _mapWidth = 50;
	int _mapHeight = 50;

	public WorldMap()
	{
	}

	public void Init(TileManager tileManager, int width, int height)
	{
		_tileManager = tileManager;
		_mapWidth = width;
		_mapHeight = height;
		_mapCreator = new WorldMapCreator();
		FactoryRegistrationManager.RegisterWorldMap(this);
	}

	public WorldMapCreator GetWorldMapCreator()
	{
		return _mapCreator;
	}

	public MagicWorldPathfinding GetPathfinding() 
	{
		return _mapCreator.GetPathfinding ();
	}

	public void CreateMap()
	{
		// Map data is generated before the visuals, because TileManager.CreateVisualMap reads
		// cells back through this map.
		_mapCreator.CreateMap (this, _mapWidth, _mapHeight);
		if (_tileManager != null)
		{
			_tileManager.CreateVisualMap();
		}
	}


	public BaseType GetBaseTypeAtPosition(int x, int y)
	{
		return _mapCreator.GetBaseTypeAtPosition (x, y);
	}

	public BaseType SafeGetBaseTypeAtPosition(int x, int y)
	{
		return _mapCreator.SafeGetBaseTypeAtPosition (x, y);
	}

	public GarnishType GetGarnishTypeAtPosition(int x, int y)
	{
		return _mapCreator.GetGarnishTypeAtPosition (x, y);
	}

	public GarnishType SafeGetGarnishTypeAtPosition(int x, int y)
	{
		return _mapCreator.SafeGetGarnishTypeAtPosition (x, y);
	}

	public int GetWidth()
	{
		return _mapWidth;
	}

	public int GetHeight()
	{
		return _mapHeight;
	}

	public void ForEachInMap(WorldMapCreator.ApplyToSquareDelegate d)
	{
		_mapCreator.ForEachInMap (d);
	}

	public bool IsWater(int x, int y)
	{
		return _mapCreator.IsWater (x, y);
	}

	public bool IsLand(int x, int y)
	{
		return _mapCreator.IsLand (x, y);
	}

	public bool IsBeach(int x, int y)
	{
		return _mapCreator.IsBeach (x, y);
	}

	public bool IsOceanBeach(int x, int y)
	{
		return _mapCreator.IsOceanBeach (x, y);
	}

	public bool IsLakeBeach(int x, int y)
	{
		return _mapCreator.IsLakeBeach (x, y);
	}
	
	public bool IsEvented(int x, int y)
	{
		return _mapCreator.IsEvented (x, y);
	}

	public bool IsAdjacentEvented(int x, int y)
	{
		return _mapCreator.IsAdjacentEvented (x, y);
	}

	public bool IsBuilding(int x, int y)
	{
		GarnishType gt = GetGarnishTypeAtPosition (x, y);
		return gt == GarnishType.City || gt == GarnishType.LumberjackHut || gt == GarnishType.Mine || gt == GarnishType.Farm;
	}
	
	public bool IsRoad(int x, int y)
	{
		return GetGarnishTypeAtPosition (x, y) == GarnishType.Road;
	}
	
	public void SetGarnishTypeAtPoint(int x, int y, GarnishType gt)
	{
		_mapCreator.SetGarnishTypeAtPosition (x, y, gt);
		// After the data change the whole 3x3 block around the cell is refreshed, since
		// neighbouring shore and road pieces depend on it.
		if (_tileManager != null) 
		{
			_tileManager.UpdateArtAtPosition (x, y);
		}
	}

	public void SetPositionToEvented(int x, int y, Texture t, IEventSpawning eventSpawner, string eventName, string eventDescription)
	{
		_mapCreator.SetAsEvent (x, y);
		if (_tileManager != null) 
		{
			_tileManager.SetTileToEvented (x, y, t);
		}
		// The grid box receives the event even when there is no tile manager.
		IGridBox grid = Grid.GetGridBoxAtGridPosition (x, y);
		grid.AddEventToSpawn (eventSpawner, eventName, eventDescription);
	}

	public void TurnFlagOnPosition(int x, int y)
	{
		if (_tileManager != null) 
		{
			_tileManager.TurnTileFlagOn (x, y);
		}
	}
	
	public void DestroyTileAtPosition(int x, int y)
	{
		if (_tileManager != null) 
		{
			_tileManager.DestroyTile (x, y);
		}
	}
	
	public void OpenTileAtPosition(int x, int y)
	{
		if (_tileManager != null) 
		{
			_tileManager.OpenTile (x, y);
		}
	}

	public void GiveMap(BaseType[,] baseMap, GarnishType[,] garnishMap)
	{
		_mapCreator.GiveMap (this, baseMap, garnishMap);
	}

	public void GiveMap(BaseType[,] baseMap)
	{
		_mapCreator.GiveMap(this, baseMap);
	}

	public Vector2 GetRandomSpawnTile()
	{
		// Spawns near one of the two short edges: a random coordinate across the shorter side, 6
		// cells in from either end of the longer axis with equal odds. Example on a 30x50 map: x
		// is 0 to 29 and y is 6 or 44. GetDifficultyByPosition measures along the same axis, so
		// encounters grow harder toward the opposite end.
		bool widthIsShorter = _mapWidth < _mapHeight;
		int position;
		if (widthIsShorter) {
			position = UnityEngine.Random.Range(0, _mapWidth);
		} else	{
			position = UnityEngine.Random.Range(0, _mapHeight);
		}

		Vector2 locationToTry;
		if (widthIsShorter)
		{
			if (UnityEngine.Random.value > .5f) {
				locationToTry = new Vector2(position, kSpawnOffsetFromEdge);
			}
			else
			{
				locationToTry = new Vector2(position, _mapHeight - kSpawnOffsetFromEdge);
			}
		}
		else
		{
			if (UnityEngine.Random.value > .5f) {
				locationToTry = new Vector2(kSpawnOffsetFromEdge, position);
			}
			else
			{
				locationToTry = new Vector2(_mapWidth - kSpawnOffsetFromEdge, position);
			}
		}

		if (IsLand ((int) locationToTry.x, (int) locationToTry.y))
		{
			return locationToTry;
		}

		// A cell that is not land leads to a fresh random pick in a new recursive call, repeated
		// until a land cell is found.
		return GetRandomSpawnTile ();
	}

	public void ActivateTilesNearPosition(int x, int y, float nearness)
	{
		// These three forward without a null check, so they need a TileManager from Init and a
		// visual map that has already been created.
		_tileManager.ActivateTilesNearPosition (x, y, nearness);
	}

	public bool IsTileActive(int x, int y)
	{
		return _tileManager.IsActive (x, y);
	}

	public void SetAllActive()
	{
		_tileManager.SetAllActive ();
	}

	public void SetCapitalCityLocation(Vector3 position)
	{
		_capitalCityLocation = position;
	}

	public Vector3 GetCapitalCityLocation()
	{
		return _capitalCityLocation;
	}
}
