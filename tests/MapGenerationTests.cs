using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MapGenerationTests : GameTest
{
	static WorldMap Create(int width, int height, int seed)
	{
		UnityEngine.Random.seed = seed;
		WorldMap map = new WorldMap();
		map.Init(null, width, height);
		map.CreateMap();
		return map;
	}

	[Theory]
	[InlineData(50, 30)]
	public void CreateMap_FillsTheAskedSize_WithOneLandmassOfTheAskedArea(int width, int height)
	{
		WorldMap map = Create(width, height, 20);

		// Land is one piece (joined up, down, left, right) of 1000 to 1250 squares.
		List<Vector2> land = new List<Vector2>();
		map.ForEachInMap((x, y) => { if (map.IsLand(x, y)) land.Add(new Vector2(x, y)); });
		Assert.InRange(land.Count, 1000, 1250);
		HashSet<Vector2> reached = new HashSet<Vector2> { land[0] };
		Stack<Vector2> open = new Stack<Vector2>(reached);
		while (open.Count > 0)
		{
			Vector2 cell = open.Pop();
			foreach (Vector2 side in new[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) })
			{
				Vector2 next = cell + side;
				if (map.IsLand((int)next.x, (int)next.y) && reached.Add(next)) open.Push(next);
			}
		}
		Assert.Equal(land.Count, reached.Count);

		// Forests grow only on land away from the shore; hills never stand on the shore.
		map.ForEachInMap((x, y) =>
		{
			GarnishType garnish = map.GetGarnishTypeAtPosition(x, y);
			Assert.False(garnish == GarnishType.Forest && (!map.IsLand(x, y) || map.IsBeach(x, y)), "forest at " + x + "," + y);
			Assert.False(garnish == GarnishType.Hill && map.IsBeach(x, y), "hill at " + x + "," + y);
		});
	}

	[Theory]
	[InlineData(50, 30)]
	public void RandomSpawnTile_IsLandSixInFromAShortEdge(int width, int height)
	{
		WorldMap map = Create(width, height, 3);
		int length = Mathf.Max(width, height);

		for (int i = 0; i < 20; i++)
		{
			Vector2 tile = map.GetRandomSpawnTile();
			int along = (int)(width > height ? tile.x : tile.y);
			Assert.True(along == 6 || along == length - 6, "spawn at " + tile);
			Assert.True(map.IsLand((int)tile.x, (int)tile.y), "spawn in water at " + tile);
		}
	}
}
