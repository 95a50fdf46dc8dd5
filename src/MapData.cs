using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates bodies of water and islands for the world map. Islands
/// will be able to support location or base placement.
/// </summary>
public class MapData
{
	#region Fields

	private WorldMap _worldMap;

	/// <summary>
	/// Each list is a connected group of grid positions.
	/// </summary>
	private List<List<Vector2>> _islands;
	private List<List<Vector2>> _oceans;
	private List<List<Vector2>> _lakes;

	#region Delegates

	private delegate bool CanAddToStackDelegate(int x, int y);

	#endregion

	#endregion

	#region Constructors

	public MapData(WorldMap worldMap)
	{
		_worldMap = worldMap;
	}

	#endregion

	#region Functions

	#region Public

	/// <summary>
	/// Call the creation function for the islands and bodies of water.
	/// </summary>
	public void Init()
	{
		CreateIslands();
		// Land and water are grouped independently, so the order of these calls does not matter.
		CreateBodiesOfWater();
	}

	#region Islands

	/// <summary>
	/// Calls the create island for position function on each position in the array.
	/// </summary>
	private void CreateIslands()
	{
		_islands = new List<List<Vector2>>();
		_worldMap.ForEachInMap(CreateIslandForPosition);
	}

	private void CreateIslandForPosition(int x, int y)
	{
		Vector2 position = new Vector2(x, y);
		// Cells already in an island are skipped, so each land cell starts at most one island.
		if (!IsInAnyIsland(position) && _worldMap.IsLand(x, y))
		{
			BuildIsland(position);
		}
	}

	/// <summary>
	/// Test to see if any of the existing islands already contain the position.
	/// </summary>
	/// <returns><c>true</c>, if in any island was ised, <c>false</c> otherwise.</returns>
	/// <param name="position">Position.</param>
	private bool IsInAnyIsland(Vector2 position)
	{
		foreach(List<Vector2> island in _islands)
		{
			if (IsInGroup(island, position))
			{
				return true;
			}
		}
		return false;
	}

	private bool IsInGroup(List<Vector2> testGroup, Vector2 position)
	{
		return testGroup.Contains(position);
	}

	/// <summary>
	/// Starting from a land position, "explores" the whole island and then
	/// adds it to the _islands list.
	/// </summary>
	/// <param name="position">Starting position of the land.</param>
	private void BuildIsland(Vector2 position)
	{
		List<Vector2> island = new List<Vector2>();

		Stack<Vector2> positionStack = new Stack<Vector2>();
		positionStack.Push(position);

		while(positionStack.Count > 0)
		{
			Vector2 currentPosition = positionStack.Pop();

			// A position can be pushed again before it is popped, from two neighbours, so repeats
			// are skipped here.
			if (island.Contains(currentPosition))
			{
				continue;
			}
			island.Add(currentPosition);

			// 4-connected: land touching only diagonally forms separate islands.
			AttemptToAddPositionToStack(currentPosition + new Vector2( 1, 0), positionStack, island, _worldMap.IsLand);
			AttemptToAddPositionToStack(currentPosition + new Vector2(-1, 0), positionStack, island, _worldMap.IsLand);
			AttemptToAddPositionToStack(currentPosition + new Vector2( 0, 1), positionStack, island, _worldMap.IsLand);
			AttemptToAddPositionToStack(currentPosition + new Vector2( 0,-1), positionStack, island, _worldMap.IsLand);

		}

		_islands.Add(island);
	}

	private void CheckForAddToIsland(List<Vector2> island, Vector2 position)
	{
		if (_worldMap.IsWater((int)position.x, (int)position.y))
		{
			return;
		}
		if (IsInGroup(island, position))
		{
			// Already in the island.
			return;
		}
		island.Add(position);
	}
	
	#endregion

	#region Water
	
	private void CreateBodiesOfWater()
	{
		_oceans = new List<List<Vector2>>();
		_lakes = new List<List<Vector2>>();
		_worldMap.ForEachInMap(CreateBodyOfWaterForPosition);
	}
	
	private void CreateBodyOfWaterForPosition(int x, int y)
	{
		Vector2 position = new Vector2(x, y);
		if (!IsInAnyBodyOfWater(position) && _worldMap.IsWater(x, y))
		{
			BuildBodyOfWater(position);
		}
	}
	
	/// <summary>
	/// Test to see if any of the existing bodies of water already contain the position.
	/// </summary>
	/// <returns><c>true</c>, if any body of water contains position, <c>false</c> otherwise.</returns>
	/// <param name="position">Position.</param>
	private bool IsInAnyBodyOfWater(Vector2 position)
	{
		foreach(List<Vector2> bodyOfWater in _oceans)
		{
			if (IsInGroup(bodyOfWater, position))
			{
				return true;
			}
		}
		foreach(List<Vector2> bodyOfWater in _lakes)
		{
			if (IsInGroup(bodyOfWater, position))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Starting from a water position, "explores" the whole body of water and then
	/// adds it to the _oceans or _lakes list.
	/// </summary>
	/// <param name="position">Starting position of the water.</param>
	private void BuildBodyOfWater(Vector2 position)
	{
		List<Vector2> bodyOfWater = new List<Vector2>();
		
		Stack<Vector2> positionStack = new Stack<Vector2>();
		positionStack.Push(position);
		
		while(positionStack.Count > 0)
		{
			Vector2 currentPosition = positionStack.Pop();
			
			// A position can be pushed again before it is popped, from two neighbours, so repeats
			// are skipped here.
			if (bodyOfWater.Contains(currentPosition))
			{
				continue;
			}
			bodyOfWater.Add(currentPosition);

			AttemptToAddPositionToStack(currentPosition + new Vector2( 1, 0), positionStack, bodyOfWater, _worldMap.IsWater);
			AttemptToAddPositionToStack(currentPosition + new Vector2(-1, 0), positionStack, bodyOfWater, _worldMap.IsWater);
			AttemptToAddPositionToStack(currentPosition + new Vector2( 0, 1), positionStack, bodyOfWater, _worldMap.IsWater);
			AttemptToAddPositionToStack(currentPosition + new Vector2( 0,-1), positionStack, bodyOfWater, _worldMap.IsWater);
			
		}

		if (IsBodyOfWaterOcean(bodyOfWater))
		{
			_oceans.Add(bodyOfWater);
		}
		else
		{
			_lakes.Add(bodyOfWater);
		}
	}

	private void AttemptToAddPositionToStack(Vector2 position, Stack<Vector2> stack, List<Vector2> goalList, CanAddToStackDelegate testDelegate)
	{
		// Bounds are checked before the delegate, so IsLand and IsWater only get in-grid
		// coordinates. Positions still waiting on the stack are not in goalList yet, so they can
		// be pushed again.
		if (position.x < 0 || position.x >= _worldMap.GetWidth() ||
		    position.y < 0 || position.y >= _worldMap.GetHeight() ||
		    !testDelegate((int)position.x, (int)position.y) ||
		    IsInGroup(goalList, position))
		{
			// Bad position.
			return;
		}
		stack.Push(position);
	}

	private bool IsBodyOfWaterOcean(List<Vector2> bodyOfWater)
	{
		foreach(Vector2 position in bodyOfWater)
		{
			// Water touching the map's outer edge is ocean; fully enclosed water is a lake.
			// Example: on a 10-wide map, x of 0 or 9 is edge.
			if (position.x == 0 || position.y == 0 || position.x == _worldMap.GetWidth() - 1 || position.y == _worldMap.GetHeight() - 1)
			{
				return true;
			}
		}
		return false;
	}

	#endregion

	#region Getters/Setters

	public bool IsInLake(int x, int y)
	{
		Vector2 pos = new Vector2(x, y);
		foreach(List<Vector2> lake in _lakes)
		{
			if (lake.Contains(pos))
			{
				return true;
			}
		}
		return false;
	}

	public List<List<Vector2>> GetIslandsGreaterThanSizeOf(int size)
	{
		List<List<Vector2>> islands = new List<List<Vector2>>();
		foreach(List<Vector2> island in _islands)
		{
			// Inclusive: size 5 returns islands of 5 or more tiles.
			if (island.Count >= size)
			{
				islands.Add(island);
			}
		}
		return islands;
	}

	#endregion

	#endregion

	#endregion
}
