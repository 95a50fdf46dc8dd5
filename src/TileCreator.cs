/*
 * Turns world-map data into tile GameObjects and chooses each tile's textures. Init sizes the
 * per-cell arrays from the WorldMap and creates a "Tiles" parent object.
 * SetupArtMapArrayForPosition and CreateWorldArtAtPosition are then applied to each cell; the
 * latter instantiates the prefab, initialises its Tile and copies the cell's base and garnish
 * types onto it. Textures are found by casting an enum value to an array index. Shore and road
 * pieces depend on neighbouring cells, so a changed cell needs its surroundings refreshed through
 * UpdateTileArtAtLocation.
 */
using UnityEngine;

[System.Serializable]
public class TileCreator : MonoBehaviour {
	//create the enum to hold the different landscape textures
	public enum GroundTextureTypes 
	{
		Water,
		GrassCenter,
		GrassBeachUp,
		GrassBeachDown,
		GrassBeachLeft,
		GrassBeachRight, 
		GrassBeachRightDown,
		GrassBeachRightUp,
		GrassBeachLeftDown, 
		GrassBeachLeftUp,
		GrassBeachRightAndDown,
		GrassBeachRightAndUp,
		GrassBeachLeftAndDown,
		GrassBeachLeftAndUp,
		Lake,
		GrassLakeUp,
		GrassLakeDown,
		GrassLakeLeft,
		GrassLakeRight,
		GrassLakeRightDown,
		GrassLakeRightUp,
		GrassLakeLeftDown, 
		GrassLakeLeftUp,
		GrassLakeRightAndDown,
		GrassLakeRightAndUp,
		GrassLakeLeftAndDown,
		GrassLakeLeftAndUp
	}
	
	public enum Level2TextureTypes
	{
		ForestGrass1,
		ForestGrass2,
		ForestGrass3,
		Hill,
		City,
		RoadUpDown,
		RoadLeftRight,
		RoadUpDownLeft,
		RoadUpDownRight,
		RoadLeftRightUp,
		RoadLeftRightDown,
		RoadEndUp,
		RoadEndDown,
		RoadEndLeft,
		RaodEndRight,
		RoadUpDownLeftRight,
		RoadLeftUp,
		RoadRightUp,
		RoadLeftDown,
		RoadRightDown,
		Farm,
		LumberjackHut,
		Mine
	}
	
	//used for enabling a hill around 3% of the time
	private const float kPercentHills = .03f;
	
	//set up the two texture arrays for setting the textures on the tiles
	public GameObject _tilePrefab;
	/// <summary>
	/// Indexed by (int)GroundTextureTypes, so it needs 27 entries in enum order, from Water at 0 to
	/// GrassLakeLeftAndUp at 26.
	/// </summary>
	public Texture2D[] _groundTextures; 
	/// <summary>
	/// Indexed by (int)Level2TextureTypes, so it needs 23 entries in enum order, with Mine last at
	/// index 22.
	/// </summary>
	public Texture2D[] _level2Textures;
	
	/// <summary>
	/// One tile GameObject per map cell, as [x, y]; GetTileArt hands out this same array, so
	/// TileManager reads the tiles stored here.
	/// </summary>
	private GameObject[,] _tileArt;
	private GameObject _tilesParent;
	
	private GroundTextureTypes[,] _mapArtSignifiers;
	
	private WorldMap _worldMap;

	private delegate void ApplyToSquareDelegate(int x, int y);

	public void Init(WorldMap map)
	{
		_worldMap = map;

		// Sized from the map when Init runs, so the map's width and height must be final by then,
		// and Init must precede every per-cell call.
		_mapArtSignifiers = new TileCreator.GroundTextureTypes[_worldMap.GetWidth(), _worldMap.GetHeight()];
		_tileArt = new GameObject[_worldMap.GetWidth(), _worldMap.GetHeight()];
		_tilesParent = new GameObject("Tiles");
	}
	
	/// <summary>
	/// Setups an array of texture type enums for getting the right art for tiles at different locations
	/// </summary>
	public void SetupArtMapArrayForPosition(int x, int y)
	{
		TileCreator.GroundTextureTypes artSignifier;
		BaseType baseType = _worldMap.GetBaseTypeAtPosition(x, y);
		// Land is decided by IsLand rather than by the base type; among other cells only Ocean
		// gets Water, and every remaining base type falls to Lake.
		if (_worldMap.IsLand (x, y)) {
			artSignifier = GetGrassArtSignifier (x, y);
		} else if (baseType == BaseType.Ocean) {
			artSignifier = GroundTextureTypes.Water;
		} else {
			artSignifier = GroundTextureTypes.Lake;
		}

		_mapArtSignifiers [x, y] = artSignifier;
	}

	/*
	 * Does a bunch of beach checks to determine what art to use
	 */
	private TileCreator.GroundTextureTypes GetGrassArtSignifier (int x, int y)
	{
		// Ocean shore is tested first, so a land cell that counts as both ocean and lake beach
		// gets ocean art; a cell that is neither gets GrassCenter.
		if (_worldMap.IsOceanBeach (x, y)) {
			return GetOceanBeachArtSignifier (x, y);
		} else if (_worldMap.IsLakeBeach (x, y)) {
			return GetLakeBeachArtSignifier (x, y);
		} else {
			return GroundTextureTypes.GrassCenter;
		}
	}

	private TileCreator.GroundTextureTypes GetOceanBeachArtSignifier(int x, int y)
	{
		// IsWater does not tell ocean from lake; the caller has already picked the ocean family of
		// pieces.
		bool upIsWater = _worldMap.IsWater (x, y + 1);
		bool downIsWater = _worldMap.IsWater (x, y - 1);
		bool rightIsWater = _worldMap.IsWater (x + 1, y);
		bool leftIsWater = _worldMap.IsWater (x - 1, y);
		
		
		// Orthogonal pairs beat single sides, up is tested before down and right before left.
		// Example: water above, below and left fails up-and-right, then matches up-and-left and
		// gives GrassBeachLeftAndUp.
		if (upIsWater && rightIsWater) {
			return GroundTextureTypes.GrassBeachRightAndUp;
		} else if (upIsWater && leftIsWater) {
			return GroundTextureTypes.GrassBeachLeftAndUp;
		} else if (downIsWater && rightIsWater) {
			return GroundTextureTypes.GrassBeachRightAndDown;
		} else if (downIsWater && leftIsWater) {
			return GroundTextureTypes.GrassBeachLeftAndDown;
		} else if (upIsWater) {
			return GroundTextureTypes.GrassBeachUp;
		} else if (downIsWater) {
			return GroundTextureTypes.GrassBeachDown;
		} else if (rightIsWater) {
			return GroundTextureTypes.GrassBeachRight;
		} else if (leftIsWater) {
			return GroundTextureTypes.GrassBeachLeft;
		}
		// Diagonals are read only when no orthogonal neighbour is water, giving a corner piece;
		// water only at (x+1, y+1) gives GrassBeachRightUp.
		bool upRightIsWater = _worldMap.IsWater (x + 1, y + 1);
		bool upLeftIsWater = _worldMap.IsWater (x - 1, y + 1);
		bool downRightIsWater = _worldMap.IsWater (x + 1, y - 1);
		bool downLeftIsWater = _worldMap.IsWater (x - 1, y - 1);
		
		if (upRightIsWater) {
			return GroundTextureTypes.GrassBeachRightUp;
		} else if (upLeftIsWater) {
			return GroundTextureTypes.GrassBeachLeftUp;
		} else if (downRightIsWater) {
			return GroundTextureTypes.GrassBeachRightDown;
		} else if (downLeftIsWater) {
			return GroundTextureTypes.GrassBeachLeftDown;
		}
		return GroundTextureTypes.GrassCenter;
	}

	private TileCreator.GroundTextureTypes GetLakeBeachArtSignifier(int x, int y)
	{
		// Same precedence as the ocean version, mapped onto the GrassLake pieces.
		bool upIsWater = _worldMap.IsWater (x, y + 1);
		bool downIsWater = _worldMap.IsWater (x, y - 1);
		bool rightIsWater = _worldMap.IsWater (x + 1, y);
		bool leftIsWater = _worldMap.IsWater (x - 1, y);
		
		if (upIsWater && rightIsWater) {
			return GroundTextureTypes.GrassLakeRightAndUp;
		} else if (upIsWater && leftIsWater) {
			return GroundTextureTypes.GrassLakeLeftAndUp;
		} else if (downIsWater && rightIsWater) {
			return GroundTextureTypes.GrassLakeRightAndDown;
		} else if (downIsWater && leftIsWater) {
			return GroundTextureTypes.GrassLakeLeftAndDown;
		} else if (upIsWater) {
			return GroundTextureTypes.GrassLakeUp;
		} else if (downIsWater) {
			return GroundTextureTypes.GrassLakeDown;
		} else if (rightIsWater) {
			return GroundTextureTypes.GrassLakeRight;
		} else if (leftIsWater) {
			return GroundTextureTypes.GrassLakeLeft;
		}
		bool upRightIsWater = _worldMap.IsWater (x + 1, y + 1);
		bool upLeftIsWater = _worldMap.IsWater (x - 1, y + 1);
		bool downRightIsWater = _worldMap.IsWater (x + 1, y - 1);
		bool downLeftIsWater = _worldMap.IsWater (x - 1, y - 1);
		
		if (upRightIsWater) {
			return GroundTextureTypes.GrassLakeRightUp;
		} else if (upLeftIsWater) {
			return GroundTextureTypes.GrassLakeLeftUp;
		} else if (downRightIsWater) {
			return GroundTextureTypes.GrassLakeRightDown;
		} else if (downLeftIsWater) {
			return GroundTextureTypes.GrassLakeLeftDown;
		}
		return GroundTextureTypes.GrassCenter;

	}

	/// <summary>
	/// Chooses from which orthogonal neighbours are roads: all four, then three-way joins,
	/// straights, corners, dead ends. Example: roads left, right and above fail the first three
	/// tests and give RoadLeftRightUp; a road above only gives RoadEndDown, and no road neighbours
	/// gives RoadEndUp.
	/// </summary>
	private TileCreator.Level2TextureTypes GetRoadArtSignifier(int x, int y)
	{
		bool upIsRoad = IsRoad (x, y + 1);
		bool downIsRoad = IsRoad (x, y - 1);
		bool rightIsRoad = IsRoad (x + 1, y);
		bool leftIsRoad = IsRoad (x - 1, y);
		
		if (upIsRoad && downIsRoad && rightIsRoad && leftIsRoad) {
			return Level2TextureTypes.RoadUpDownLeftRight;
		} else if (upIsRoad && downIsRoad && rightIsRoad) {
			return Level2TextureTypes.RoadUpDownRight;
		} else if (upIsRoad && downIsRoad && leftIsRoad) {
			return Level2TextureTypes.RoadUpDownLeft;
		} else if (leftIsRoad && rightIsRoad && upIsRoad) {
			return Level2TextureTypes.RoadLeftRightUp;
		} else if (leftIsRoad && rightIsRoad && downIsRoad) {
			return Level2TextureTypes.RoadLeftRightDown;
		} else if (upIsRoad && downIsRoad) {
			return Level2TextureTypes.RoadUpDown;
		} else if (leftIsRoad && rightIsRoad) {
			return Level2TextureTypes.RoadLeftRight;
		} else if (leftIsRoad && upIsRoad) {
			return Level2TextureTypes.RoadLeftUp;
		} else if (leftIsRoad && downIsRoad) {
			return Level2TextureTypes.RoadLeftDown;
		} else if (rightIsRoad && upIsRoad) {
			return Level2TextureTypes.RoadRightUp;
		} else if (rightIsRoad && downIsRoad) {
			return Level2TextureTypes.RoadRightDown;
		} else if (upIsRoad) {
			return Level2TextureTypes.RoadEndDown;
		} else if (downIsRoad) {
			return Level2TextureTypes.RoadEndUp;
		} else if (rightIsRoad) {
			return Level2TextureTypes.RoadEndLeft;
		} else if (leftIsRoad) {
			return Level2TextureTypes.RaodEndRight;
		}
		return Level2TextureTypes.RoadEndUp;
	}

	/// <summary>
	/// Uses SafeGetGarnishTypeAtPosition because GetRoadArtSignifier passes cells one step from the
	/// current one, which at the map's rim lie outside it.
	/// </summary>
	private bool IsRoad (int x, int y) {
		return _worldMap.SafeGetGarnishTypeAtPosition(x, y) == GarnishType.Road;
	}

	/*
	 * Below this point are the three functions that will be 
	 * called by the tile when it is instantiated to get the correct
	 * texture based on its type
	 */
	public Texture2D GetBaseTypeTexture(BaseType baseType, Vector2 graphPosition)
	{
		GroundTextureTypes art = GetGroundTextureTypeForBaseType (baseType, graphPosition);
		return _groundTextures [(int)art];
	}

	private TileCreator.GroundTextureTypes GetGroundTextureTypeForBaseType(BaseType baseType, Vector2 graphPosition)
	{
		// Only Grass gets neighbour-dependent art; any base type other than Grass or Ocean is
		// shown as Lake.
		if (baseType == BaseType.Grass) {
			return GetGrassArtSignifier ((int)graphPosition.x, (int)graphPosition.y);
		} else if (baseType == BaseType.Ocean) {
			return GroundTextureTypes.Water;
		} else {
			return GroundTextureTypes.Lake;
		}
	}

	public Texture2D GetGarnishTypeTexture(GarnishType garnishType, Vector2 graphPosition)
	{
		// Road is the only garnish whose piece depends on neighbours, found at the truncated
		// position; garnish types without a case here get null.
		switch (garnishType) {
		case GarnishType.Forest:
			return GetForestTexture();
		case GarnishType.Hill:
			return GetHillTexture();
		case GarnishType.City:
			return GetCityTexture();
		case GarnishType.Road:
			return GetRoadTexture((int)graphPosition.x, (int)graphPosition.y);
		case GarnishType.LumberjackHut:
			return _level2Textures[(int)Level2TextureTypes.LumberjackHut];
		case GarnishType.Mine:
			return _level2Textures[(int)Level2TextureTypes.Mine];
		case GarnishType.Farm:
			return _level2Textures[(int)Level2TextureTypes.Farm];
		default:
			return null;
		}
	}

	private Texture2D GetForestTexture()
	{
		//random number based on the number of textures available
		return _level2Textures[(int)GetForestTextureType()];
	
	}

	private TileCreator.Level2TextureTypes GetForestTextureType()
	{
		// Random.Range with int arguments excludes the upper bound, so rand is 1, 2 or 3, about a
		// third each; every call rolls again, so one forest cell can get a different variant each
		// time its texture is requested.
		int rand = Random.Range(1,4);
		switch(rand)
		{
		case 1:
			return Level2TextureTypes.ForestGrass1;
		case 2:
			return Level2TextureTypes.ForestGrass2;
		default:
			return Level2TextureTypes.ForestGrass3;	
		}
	}


	private Texture2D GetHillTexture()
	{
		return _level2Textures[(int)Level2TextureTypes.Hill];
	}

	private Texture2D GetCityTexture()
	{
		return _level2Textures[(int)Level2TextureTypes.City];
	}

	private Texture2D GetRoadTexture(int x, int y)
	{
		return _level2Textures [(int)GetRoadArtSignifier (x, y)];
	}

	public void CreateWorldArtAtPosition(int x, int y)
	{
		// _tilePrefab must carry a Tile component, which is fetched and initialised with this
		// creator and the cell position.
		GameObject tile = Instantiate(_tilePrefab) as GameObject;
		// Needs Init to have run, otherwise _tilesParent is still null.
		tile.transform.parent = _tilesParent.transform;
		Tile tileScript = tile.GetComponent<Tile>();
		tileScript.Init(this, new Vector2(x, y));
		// Stored before UpdateTileArtAtLocation, because that method reads the tile back from
		// _tileArt[x, y].
		_tileArt[x,y] = tile;
		
		//update tiles affected by the new tile
		UpdateTileArtAtLocation(x,y);
	}
	
	public void UpdateTileArtAtLocation(int x, int y) 
	{
		// Refreshes this one cell from the world map; TileManager.UpdateArtAtPosition calls it for
		// a whole 3x3 block so neighbouring shore and road pieces follow a change.
		Tile tileScript = _tileArt[x,y].GetComponent<Tile>();
		tileScript.BaseType = _worldMap.GetBaseTypeAtPosition(x, y);
		tileScript.GarnishType = _worldMap.GetGarnishTypeAtPosition(x, y);
	}

	/// <summary>
	/// These pass-throughs do no bounds check; TileManager tests IsInMap before calling them.
	/// </summary>
	public void SetTileToEventedAtLocation(int x, int y, Texture t)
	{
		Tile tileScript = _tileArt[x, y].GetComponent<Tile>();
		tileScript.SetGarnishTypeToEvented(t);	
	}
	
	public void TurnTileFlagOn(int x, int y)
	{
		Tile tileScript = _tileArt[x, y].GetComponent<Tile>();
		tileScript.CaptureTile();
	}
	
	public void DestroyTile(int x, int y)
	{
		Tile tileScript = _tileArt[x, y].GetComponent<Tile>();
		tileScript.DestroyTile();
	}	

	public void OpenTile(int x, int y)
	{
		Tile tileScript = _tileArt[x, y].GetComponent<Tile>();
		tileScript.OpenTile();
	}

	/// <summary>
	/// Returns the array itself, not a copy.
	/// </summary>
	public GameObject[,] GetTileArt()
	{
		return _tileArt;
	}
}
