/*
 * Generates or adopts a world map as two parallel grids, a base terrain and a garnish for each
 * square, and answers terrain queries on them. Generation runs in a fixed order: cellular-automata
 * land and ocean, then hills, forests, lakes and pathfinding, and later steps read what earlier
 * ones wrote. GiveMap instead takes ready grids and rebuilds map data and pathfinding. The garnish
 * setters refresh pathfinding for the changed square, so pathfinding must exist before they are
 * called.
 */
using UnityEngine;

public class WorldMapCreator {
	/// <summary>
	/// Accepted range for the generated land count; a map outside 1000 to 1250 is regenerated.
	/// </summary>
	private const int kMaxLandmassSize = 1250;
	private const int kMinLandmassSize = 1000;
	private const float kPercentHills = .03f;
	private bool [,] _tempMap;

	private BaseType[,] _baseTypeMap;
	private GarnishType[,] _garnishTypeMap;

	public WorldMapCreator(){

	}

	// data created! (could be loaded from save)
	private WorldMap _worldMap;
	private MapData _mapData;
	private MagicWorldPathfinding _pathfinding;
	
	int _width;
	int _height;

	/// <summary>
	/// Hills come before forests because forests skip hill squares, and lakes are marked before
	/// pathfinding so that it reads the final terrain.
	/// </summary>
	public void CreateMap(WorldMap worldMap, int width, int height){
		_worldMap = worldMap;
		_width = width;
		_height = height;
		CreateLandmasses ();
		CreateHills();
		CreateForests();
		SetupLakesAndPathfinding ();		
	}

	private void SetupLakesAndPathfinding(){
		SetupLakes ();
		SetupPathfinding ();
	}

	private void SetupLakes(){
		// CreateLakes asks this map data which water squares lie in a lake.
		_mapData = new MapData (_worldMap);
		_mapData.Init ();
		CreateLakes ();
	}
	private void SetupPathfinding(){
		// Pathfinding is sized from the base grid rather than _width and _height, so it also fits
		// maps handed in through GiveMap.
		_pathfinding = new MagicWorldPathfinding (_baseTypeMap.GetLength(0), _baseTypeMap.GetLength(1));
		_pathfinding.Init ();
		_pathfinding.UpdatePathfindingMaps (_worldMap);
	}

	public MagicWorldPathfinding GetPathfinding(){
		return _pathfinding;
	}
	public MapData GetMapData(){
		return _mapData;
	}

	public BaseType GetBaseTypeAtPosition(int x, int y){
		return _baseTypeMap[x,y];
	}
	/// <summary>
	/// Out-of-range squares read as Ocean, so neighbour checks treat the border as water; for
	/// example, IsBeach at (0,5) counts the squares at x = -1 as water.
	/// </summary>
	public BaseType SafeGetBaseTypeAtPosition(int x, int y){
		if(x < 0 || x >= _baseTypeMap.GetLength(0) || y < 0 || y >= _baseTypeMap.GetLength(1)){
			return BaseType.Ocean;
		}
		return _baseTypeMap[x,y];
	}
	public GarnishType GetGarnishTypeAtPosition(int x, int y){
		return _garnishTypeMap [x, y];
	}

	/// <summary>
	/// Out-of-range squares read as None; the bounds come from the base grid.
	/// </summary>
	public GarnishType SafeGetGarnishTypeAtPosition(int x, int y){
		if(x < 0 || x >= _baseTypeMap.GetLength(0) || y < 0 || y >= _baseTypeMap.GetLength(1)){
			return GarnishType.None;
		}
		return _garnishTypeMap [x, y];
	}

	private void CreateLandmasses(){
		bool[,] basicMap = CreateBasicMap ();
		_baseTypeMap = new BaseType[basicMap.GetLength(0), basicMap.GetLength(1)];
		_garnishTypeMap = new GarnishType[basicMap.GetLength(0), basicMap.GetLength(1)];
		
		ForEachInMap(
			delegate(int x, int y){
				_baseTypeMap[x,y] = basicMap[x,y] == true ? BaseType.Grass : BaseType.Ocean;
			}
		);

		ForEachInMap(
			delegate(int x, int y){
				_garnishTypeMap[x,y] = GarnishType.None;
			}
		);
	}

	/// <summary>
	/// Retries by recursion until the land count from the last RemoveIslands falls between 1000 and
	/// 1250, and each retry starts over from a fresh random set.
	/// </summary>
	private bool [,] CreateBasicMap(){
		CellularAutomata cellularAutomata = new CellularAutomata(_width, _height, 4, 5);
		bool[,] map = cellularAutomata.BuildRandomCellularAutomataSet (8, .49f);
		for(int i = 0; i < 5; i++){
			map = cellularAutomata.DestroyEnds(map);
		}
		map = cellularAutomata.RemoveIslands (map);
		
		int landmassSize = cellularAutomata.GetLandmassSize ();
		if(landmassSize > kMaxLandmassSize || landmassSize < kMinLandmassSize){
			return CreateBasicMap();
		}
		return map;
	}

	public void ForEachInMap(ApplyToSquareDelegate d){
		for (int x = 0; x < _baseTypeMap.GetLength (0); x++) {
			for (int y = 0; y < _baseTypeMap.GetLength (1); y++) {
				d (x, y);
			}
		}
	}

	private void CreateHills(){
		ForEachInMap (CheckForHill);
	}
	private void CheckForHill(int x, int y){
		// Each square has a 3% chance of a hill unless one of its eight neighbours is water.
		if (Random.value < kPercentHills && !IsBeach (x, y)) {
			_garnishTypeMap [x, y] = GarnishType.Hill;
		}
	}
	
	public bool IsBeach(int x, int y){
		return GetNumberOfAdjacentDelegates (x, y, IsWater) > 0;
	}
	public bool IsOceanBeach(int x, int y){
		return GetNumberOfAdjacentDelegates (x, y, IsOcean) > 0;
	}
	public bool IsLakeBeach(int x, int y){
		return GetNumberOfAdjacentDelegates (x, y, IsLake) > 0;
	}
	public bool IsWater(int x, int y){
		BaseType baseType = SafeGetBaseTypeAtPosition (x, y);
		return baseType == BaseType.Ocean || baseType == BaseType.Lake;
	}
	public bool IsOcean(int x, int y){
		BaseType baseType = SafeGetBaseTypeAtPosition (x, y);
		return baseType == BaseType.Ocean;
	}

	public bool IsLake(int x, int y){
		BaseType baseType = SafeGetBaseTypeAtPosition (x, y);
		return baseType == BaseType.Lake;
	}

	public bool IsLand(int x, int y){
		BaseType baseType = SafeGetBaseTypeAtPosition (x, y);
		return baseType == BaseType.Grass;
	}

	public bool IsEvented(int x, int y){
		return SafeGetGarnishTypeAtPosition (x, y) == GarnishType.Evented;
	}

	public bool IsAdjacentEvented(int x, int y){
		return GetNumberOfAdjacentDelegates (x, y, IsEvented) > 0;
	}

	/// <summary>
	/// Counts how many of the eight neighbours pass the test, skipping the centre; neighbours off
	/// the map go through the Safe getters. For example, ocean to the north and north-east gives 2
	/// for IsOcean.
	/// </summary>
	private int GetNumberOfAdjacentDelegates(int x, int y, AdjacentDelegates d){
		int count = 0;
		for(int a = -1; a <= 1; a++){
			for(int b = -1; b <= 1; b++){
				if(a == 0 && b == 0){
					continue;
				}
				if(d(x + a, y + b)){
					count ++;
				}
			}
		}
		return count;
	}
	
	private delegate bool AdjacentDelegates(int x, int y);
	public delegate void ApplyToSquareDelegate(int x, int y);

	private void CreateForests(){
		CellularAutomata cellularAutomata = new CellularAutomata (_baseTypeMap.GetLength(0), _baseTypeMap.GetLength(1), 4, 5);
		_tempMap = cellularAutomata.BuildRandomCellularAutomataSet (8, .35f);
		ForEachInMap (FixForestMap);
	}
	/// <summary>
	/// A square becomes forest only if the random set marks it and it is not ocean, not a hill and
	/// not next to water. Lakes do not exist yet at this step, so water here means ocean. _tempMap
	/// is rewritten to match the final layout.
	/// </summary>
	private void FixForestMap (int x, int y)
	{
		if(!_tempMap[x,y] || _baseTypeMap[x,y] == BaseType.Ocean || _garnishTypeMap[x,y] == GarnishType.Hill || IsBeach(x,y)){
			_tempMap[x,y] = false;
		}else{
			_tempMap[x,y] = true;
			_garnishTypeMap[x,y] = GarnishType.Forest;
		}
	}

	private void CreateLakes(){
		ForEachInMap (HandleLakePosition);
	}

	/// <summary>
	/// Only water squares that the map data reports as in a lake become Lake, and open ocean stays
	/// Ocean.
	/// </summary>
	private void HandleLakePosition(int x, int y){
		if (IsWater(x, y) && _mapData.IsInLake (x, y)) {
			_baseTypeMap[x, y] = BaseType.Lake;
		}
	}

	/// <summary>
	/// Like the other garnish setters, this updates pathfinding for the square, so CreateMap or
	/// GiveMap must have run first.
	/// </summary>
	public void SetGarnishTypeAtPosition(int x, int y, GarnishType gt){
		_garnishTypeMap [x, y] = gt;
		_pathfinding.UpdatePathfindingMapsForLocation(x, y);
	}

	public void SetAsCity(int x, int y){
		_garnishTypeMap [x, y] = GarnishType.City;
		_pathfinding.UpdatePathfindingMapsForLocation(x, y);
	}

	public void SetAsRoad(int x, int y){
		_garnishTypeMap [x, y] = GarnishType.Road;
		_pathfinding.UpdatePathfindingMapsForLocation(x, y);
	}

	public void SetAsEvent(int x, int y){
		_garnishTypeMap [x, y] = GarnishType.Evented;
		_pathfinding.UpdatePathfindingMapsForLocation(x, y);
	}

	/// <summary>
	/// Adopts the given grids as they are, with no generation or lake marking, and rebuilds map
	/// data and pathfinding from them.
	/// </summary>
	public void GiveMap(WorldMap wm, BaseType[,] baseMap, GarnishType[,] garnishMap){
		_worldMap = wm;
		_baseTypeMap = baseMap;
		_garnishTypeMap = garnishMap;
		SetupMapData ();
		SetupPathfinding ();
	}

	public void GiveMap(WorldMap wm, BaseType[,] baseMap){
		_worldMap = wm;
		_baseTypeMap = baseMap;
		_garnishTypeMap = new GarnishType[_baseTypeMap.GetLength(0), _baseTypeMap.GetLength(1)];
		for (int i = 0; i < _garnishTypeMap.GetLength(0); i ++) {
			for (int j = 0; j < _garnishTypeMap.GetLength(1); j ++) {
				_garnishTypeMap [i, j] = GarnishType.None;
			}
		}
		SetupMapData ();
		SetupPathfinding ();
	}
	
	private void SetupMapData(){
		_mapData = new MapData (_worldMap);
		_mapData.Init ();
	}
}
