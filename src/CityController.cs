using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A city on the map. It takes the City turn and knows the other cities, nearest first.
/// </summary>
public class CityController : MWCharacterController
{
	private WorldMap _map;

	public CityController(TurnManager tm, WorldMap map, MagicWorldPathfinding pathfinding) : base(tm, TurnType.City, pathfinding)
	{
		_map = map;
	}

	/// <summary>
	/// Every city sorted by distance from this one, so [0] is this city and [1] the closest other.
	/// </summary>
	protected List<CityController> OtherCities { get; private set; }

	/// <summary>
	/// Needs every city placed first, because the list is sorted by their positions.
	/// </summary>
	public void Init(List<CityController> cities)
	{
		OtherCities = cities.OrderBy(city => (city.GraphPosition - GraphPosition).magnitude).ToList();
	}

	protected WorldMap GetWorldMap()
	{
		return _map;
	}

	/// <summary>
	/// The map refreshes the tile art and the pathfinding weights of the cell.
	/// </summary>
	protected void BuildRoad(Vector2 position)
	{
		_map.SetGarnishTypeAtPoint((int)position.x, (int)position.y, GarnishType.Road);
	}
}
