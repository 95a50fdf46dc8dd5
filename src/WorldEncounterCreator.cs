/*
 * Scatters combat locations over the map once, graded by distance from the player's start.
 * CreateCombatEncounters makes one candidate list per encounter difficulty, visits every cell to
 * pick candidates, places the capital city on one of them, then creates a random location at each
 * remaining candidate. Candidates are buffered rather than placed at once so the capital is chosen
 * from the full set and the spacing test sees every earlier pick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldEncounterCreator {

	/// <summary>
	/// Random.value above 0.1 rejects an eligible cell, so about one in ten becomes a candidate.
	/// </summary>
	const float kTestEncounterChance = .1f;

	private class LocationPlacementData
	{
		private int _x;
		private int _y;
		private CombatEncounterData.EncounterDifficulty _difficulty;
		public LocationPlacementData(int x, int y, CombatEncounterData.EncounterDifficulty difficulty)
		{
			_x = x;
			_y = y;
			_difficulty = difficulty;
		}

		public Vector2 Position {
			get { return new Vector2 (_x, _y); }
		}

		public void CreateLocation()
		{
			LocationManager.Instance.CreateRandomLocationByDifficulty (_x, _y, _difficulty);
		}

		public void PlaceCapitalLocation()
		{
			LocationManager.Instance.CreateCapitalCityAtLocation (_x, _y);
		}
	}

	private WorldMap _worldMap;

	private Vector2 _playerStartPosition;
	private PlayerFollowingCamera _camera;
	private List<List<LocationPlacementData>> _locationPlacementDataByDifficulty = new List<List<LocationPlacementData>>();

	/// <summary>
	/// GetDifficultyByPosition steps through bands of kDifficultyGradient[0] tiles, that is 12.
	/// </summary>
	int[] kDifficultyGradient = new int[] { 12, 10, 10, 16 };

	public WorldEncounterCreator (WorldMap worldMap, 
	                              SoulEater soulEater, 
	                              SorcererLevelUpSystem levelSystem, 
	                              Vector2 playerStartPosition)
	{
		_worldMap = worldMap;
		_playerStartPosition = playerStartPosition;
	}

	public void CreateCombatEncounters()
	{
		
		// One list per name in the enum, indexed by the difficulty's integer value.
		for (int i = 0; i < Enum.GetNames (typeof(CombatEncounterData.EncounterDifficulty)).Length; i++) {
			_locationPlacementDataByDifficulty.Add(new List<LocationPlacementData>());
		}


		_worldMap.ForEachInMap (SetupLocationPlacementData);
		PlaceCapitalCityLocation ();
		PlaceLocations ();
	}

	private void SetupLocationPlacementData(int x, int y)
	{
		if (!_worldMap.IsLand (x, y) || _worldMap.IsBeach (x, y)) {
			return;
		}

		if (UnityEngine.Random.value > kTestEncounterChance) {
			return;
		}

		if (_playerStartPosition.x == x && _playerStartPosition.y == y) {
			return;
		}

		// Rejects the cell when an earlier candidate lies closer than 2, which covers all eight
		// neighbours (diagonals at about 1.41) but not cells two steps away; the cell visited
		// first keeps its place.
		if (IsAdjacentEvented (x, y)) {
			return;
		}

		CombatEncounterData.EncounterDifficulty difficulty = GetDifficultyByPosition(new Vector2(x ,y));
		_locationPlacementDataByDifficulty[(int)difficulty].Add(new LocationPlacementData(x, y, difficulty));
	}

	private void PlaceCapitalCityLocation()
	{
		// The capital takes the Extreme candidate farthest from the player's start: Insane is only the map's edge (see GetDifficultyByPosition), which is beach.
		// Without Extreme candidates it takes the farthest band that has some.
		int band = (int) CombatEncounterData.EncounterDifficulty.Extreme;
		while (band > 0 && _locationPlacementDataByDifficulty[band].Count == 0) {
			band--;
		}
		List<LocationPlacementData> capitalData = _locationPlacementDataByDifficulty[band];
		LocationPlacementData farthestData = GetDataFarthestFromPlayer (capitalData);
		// Taken out of its list so PlaceLocations does not also put a random location on the
		// capital's cell.
		capitalData.Remove (farthestData);
		
		farthestData.PlaceCapitalLocation ();
	}

	private LocationPlacementData GetDataFarthestFromPlayer(List<LocationPlacementData> listOfData)
	{
		int farthestDistance = 0;
		LocationPlacementData farthestData = null;
		foreach (LocationPlacementData data in listOfData) {
			// Distances are truncated to ints and only a strictly greater one replaces the pick,
			// so among equal truncated distances the earliest candidate in the list wins.
			int distance = (int) (data.Position - _playerStartPosition).magnitude;
			if (distance > farthestDistance) {
				farthestData = data;
				farthestDistance = distance;
			}
		}
		return farthestData;
	}

	private void PlaceLocations()
	{
		foreach (List<LocationPlacementData> listOfData in _locationPlacementDataByDifficulty) {
			foreach (LocationPlacementData placementData in listOfData) {
				placementData.CreateLocation ();
			}
		}
	}

	private bool IsAdjacentEvented(int x, int y)
	{
		Vector2 position = new Vector2 (x, y);

		foreach (List<LocationPlacementData> listOfData in _locationPlacementDataByDifficulty) {
			foreach (LocationPlacementData placementData in listOfData) {
				Vector2 diff = position - placementData.Position;
				if (diff.magnitude < 2) {
					return true;
				}
			}
		}
		return false;

	}

	private CombatEncounterData.EncounterDifficulty GetDifficultyByPosition(Vector2 position)
	{
		// Difficulty grows along the longer axis (height when width is smaller); when the start
		// lies past that axis's middle, distance is measured from the far end, so it rises with
		// distance from the player's end of the map.
		bool leftRight = _worldMap.GetWidth () < _worldMap.GetHeight ();
		int mapDistance = leftRight ? _worldMap.GetHeight() : _worldMap.GetWidth();
		int objectDistance = (int) (leftRight ? position.y : position.x);
		bool inverse = leftRight ? (int) _playerStartPosition.y > _worldMap.GetHeight () / 2 : (int) _playerStartPosition.x > _worldMap.GetWidth () / 2;
		if (inverse) {
			objectDistance = mapDistance - objectDistance;
		}
		int difficulty = -1;
		// Gives ceiling(objectDistance / 12), and 0 for zero. Example on a 30x50 map starting at y
		// = 44 (inverse, as 44 > 25): y = 44 gives 6 and band 1; y = 2 gives 48 and band 4.
		while (objectDistance > 0)
		{
			difficulty++;
			objectDistance -= kDifficultyGradient[0];
		}

		return (CombatEncounterData.EncounterDifficulty) (difficulty + 1);
	}

}
