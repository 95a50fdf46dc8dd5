using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PathfindingTests : GameTest
{
	/// <summary>
	/// A map given to the game as data: rows[y][x] is '.' grass, '~' ocean or '=' a road on grass.
	/// </summary>
	static WorldMap Map(params string[] rows)
	{
		int width = rows[0].Length, height = rows.Length;
		BaseType[,] bases = new BaseType[width, height];
		GarnishType[,] garnish = new GarnishType[width, height];
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				bases[x, y] = rows[y][x] == '~' ? BaseType.Ocean : BaseType.Grass;
				garnish[x, y] = rows[y][x] == '=' ? GarnishType.Road : GarnishType.None;
			}
		}
		WorldMap map = new WorldMap();
		map.Init(null, width, height);
		map.GiveMap(bases, garnish);
		return map;
	}

	static readonly string[] kWallWithGap = { ".........", "....~....", "....~....", "....~....", "....~...." };

	/// <summary>Each step goes to a neighbouring cell (diagonals only where allowed) and never onto water.</summary>
	static void AssertWalkable(WorldMap map, List<Vector2> path, Vector2 start, Vector2 end, bool diagonal)
	{
		Assert.Equal(start, path[0]);
		Assert.Equal(end, path[path.Count - 1]);
		for (int i = 1; i < path.Count; i++)
		{
			int dx = (int)Mathf.Abs(path[i].x - path[i - 1].x), dy = (int)Mathf.Abs(path[i].y - path[i - 1].y);
			Assert.True(dx <= 1 && dy <= 1 && dx + dy > 0 && (diagonal || dx + dy == 1), "bad step to " + path[i]);
			Assert.False(map.IsWater((int)path[i].x, (int)path[i].y), "water at " + path[i]);
			// A diagonal step may not cut past water on either side.
			Assert.False(map.IsWater((int)path[i].x, (int)path[i - 1].y) || map.IsWater((int)path[i - 1].x, (int)path[i].y), "corner cut at " + path[i]);
		}
	}

	[Fact]
	public void GroundWithBeaches_GoesAroundWaterThroughTheGap()
	{
		WorldMap map = Map(kWallWithGap);
		List<Vector2> path = map.GetPathfinding().SearchForPathOnGroundWithBeaches(new Vector2(0, 4), new Vector2(8, 4));

		AssertWalkable(map, path, new Vector2(0, 4), new Vector2(8, 4), true);
		Assert.Contains(new Vector2(4, 0), path);
	}

	[Fact]
	public void NoPath_WhenWaterCutsTheMapInTwo()
	{
		WorldMap map = Map("....~....", "....~....", "....~....");
		Assert.Empty(map.GetPathfinding().SearchForPathOnGroundWithBeaches(new Vector2(0, 1), new Vector2(8, 1)));
	}

	[Fact]
	public void GroundWithoutBeaches_KeepsOffTheShore_UntilARoadIsLaidThere()
	{
		// Cells beside water, and the map's edge, are shore; the way round the wall passes the shore at y = 1.
		WorldMap map = Map("...........", "...........", ".....~.....", ".....~.....", ".....~.....", ".....~.....", ".....~.....");
		Vector2 start = new Vector2(1, 5), end = new Vector2(9, 5);
		Assert.Empty(map.GetPathfinding().SearchForPathOnGroundWithNoBeaches(start, end));

		for (int x = 4; x <= 6; x++)
		{
			map.SetGarnishTypeAtPoint(x, 1, GarnishType.Road);
		}
		List<Vector2> path = map.GetPathfinding().SearchForPathOnGroundWithNoBeaches(start, end);
		AssertWalkable(map, path, start, end, false);
		Assert.Contains(new Vector2(5, 1), path);
	}

	[Fact]
	public void Search_TakesTheCheaperRoadDetourOverTheShorterGrassWay()
	{
		WorldMap map = Map("...........", ".=========.", "...........", "...........", "...........", "...........");
		Vector2 start = new Vector2(1, 4), end = new Vector2(9, 4);
		List<Vector2> path = map.GetPathfinding().SearchForPathOnGroundWithNoBeaches(start, end);

		AssertWalkable(map, path, start, end, false);
		for (int x = 2; x <= 8; x++)
		{
			Assert.Contains(new Vector2(x, 1), path);
		}
	}
}
