/*
 * Builds small maps from text rows and checks the pathfinding searches, grid movement of
 * characters, step-spot filtering and a chasing enemy. Map with art also makes the tile objects, a
 * PrefabHolder and the Grid, which the tests that use grid boxes or character placement need;
 * MapGenerationTests uses the same builder. InstantVisuals calls each move's finish callback at
 * once and Silent plays nothing, so characters move without tweens or sound. AssertWalkable is the
 * shared check for any returned path.
 */
using System;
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
		// No art: the map holds only data, which is enough for the pathfinding searches.
		return Map(false, rows);
	}

	/// <summary>With art, the map's tiles are made (all in fog) and the grid is laid over it, as in the Game scene.</summary>
	internal static WorldMap Map(bool art, params string[] rows)
	{
		// Width comes from the first row; a shorter later row throws IndexOutOfRangeException in
		// the loop.
		int width = rows[0].Length, height = rows.Length;
		BaseType[,] bases = new BaseType[width, height];
		GarnishType[,] garnish = new GarnishType[width, height];
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				// Any character other than '~' gives grass, so '=' and unknown characters are both
				// land.
				bases[x, y] = rows[y][x] == '~' ? BaseType.Ocean : BaseType.Grass;
				// Only '=' adds road garnish, on top of the grass set above.
				garnish[x, y] = rows[y][x] == '=' ? GarnishType.Road : GarnishType.None;
			}
		}
		WorldMap map = new WorldMap();
		TileManager tiles = null;
		if (art)
		{
			TileCreator creator = new GameObject("TileCreator").AddComponent<TileCreator>();
			creator._tilePrefab = Resources.Load("Prefabs/Tile") as GameObject;
			// One 1 × 1 texture per enum member, named after it, in the enum's name order.
			creator._groundTextures = Array.ConvertAll(Enum.GetNames(typeof(TileCreator.GroundTextureTypes)), name => new Texture2D(1, 1) { name = name });
			creator._level2Textures = Array.ConvertAll(Enum.GetNames(typeof(TileCreator.Level2TextureTypes)), name => new Texture2D(1, 1) { name = name });
			tiles = new TileManager(creator, map);
		}
		// Init must come before GiveMap, and the tile visuals are only made afterwards, once the
		// map holds data.
		map.Init(tiles, width, height);
		map.GiveMap(bases, garnish);
		if (art)
		{
			tiles.CreateVisualMap();
			GameObject prefabs = new GameObject("PrefabHolder");
			// The holder's object stays inactive while its prefab fields are set; Unity defers
			// Awake on an inactive object until it is activated, so Awake sees the fields filled.
			prefabs.SetActive(false);
			PrefabHolder holder = prefabs.AddComponent<PrefabHolder>();
			holder._playerFollowingCamera = (Resources.Load("Prefabs/PlayerFollowingCamera") as GameObject).GetComponent<Camera>();
			holder._unmovingCamera = (Resources.Load("Prefabs/UnmovingCamera") as GameObject).GetComponent<Camera>();
			holder._gridBoxPrefab = Resources.Load("Prefabs/GridBox") as GameObject;
			prefabs.SetActive(true);
			// Grid is laid last, once tiles and prefabs exist.
			Grid.Init(width, height);
		}
		return map;
	}

	/// <summary>Finishes each move at once, as the visuals do when their tween ends.</summary>
	class InstantVisuals : IMapCharacterVisuals
	{
		public bool IsMoving { get { return false; } }
		public void Teleport(Vector2 newPosition) { }
		/// <summary>
		/// The callback is called inside Move, so the character's step completes before Move
		/// returns.
		/// </summary>
		public void Move(Vector2 newPosition, Action moveFinishedDelegate) { moveFinishedDelegate(); }
		public void Show() { }
		public void Hide() { }
	}

	class Silent : ISFXAudioManager
	{
		public void Play(string audioName) { }
		public void PlayClick() { }
		public void PlayError() { }
	}

	/// <summary>
	/// Column 4 is water in rows 1 to 4, so the only way across is its top cell (4, 0).
	/// </summary>
	static readonly string[] kWallWithGap = { ".........", "....~....", "....~....", "....~....", "....~...." };

	/// <summary>Each step goes to a neighbouring cell (diagonals only where allowed) and never onto water.</summary>
	static void AssertWalkable(WorldMap map, List<Vector2> path, Vector2 start, Vector2 end, bool diagonal)
	{
		Assert.Equal(start, path[0]);
		Assert.Equal(end, path[path.Count - 1]);
		for (int i = 1; i < path.Count; i++)
		{
			// Each of dx and dy is 0 or 1 and not both 0; without diagonals exactly one of them is
			// 1.
			int dx = (int)Mathf.Abs(path[i].x - path[i - 1].x), dy = (int)Mathf.Abs(path[i].y - path[i - 1].y);
			// For a straight step the two corner cells are the step's own ends; for a diagonal
			// from (3, 0) to (4, 1) they are (4, 0) and (3, 1).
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
		// (4, 0) is the only land in column 4, so the path must pass it.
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
		// With no roads the search finds nothing and returns an empty list.
		Assert.Empty(map.GetPathfinding().SearchForPathOnGroundWithNoBeaches(start, end));

		for (int x = 4; x <= 6; x++)
		{
			// Road on (4, 1) to (6, 1), the shore cells on either side of the wall's top.
			map.SetGarnishTypeAtPoint(x, 1, GarnishType.Road);
		}
		List<Vector2> path = map.GetPathfinding().SearchForPathOnGroundWithNoBeaches(start, end);
		AssertWalkable(map, path, start, end, false);
		Assert.Contains(new Vector2(5, 1), path);
	}

	[Fact]
	public void Search_TakesTheCheaperRoadDetourOverTheShorterGrassWay()
	{
		// The road runs along y = 1 from x = 1 to 9; the straight grass way from start to end is 8
		// steps, while the road way is 3 up, 8 across and 3 down.
		WorldMap map = Map("...........", ".=========.", "...........", "...........", "...........", "...........");
		Vector2 start = new Vector2(1, 4), end = new Vector2(9, 4);
		List<Vector2> path = map.GetPathfinding().SearchForPathOnGroundWithNoBeaches(start, end);

		AssertWalkable(map, path, start, end, false);
		// Every cell from x = 2 to 8 on the road row is on the path, so the longer road detour was
		// taken.
		for (int x = 2; x <= 8; x++)
		{
			Assert.Contains(new Vector2(x, 1), path);
		}
	}

	[Fact]
	public void Player_WalksAgainAfterItsDelayedStepWasCancelled()
	{
		WorldMap map = Map(true, ".....", ".....");
		TurnManager tm = new TurnManager();
		PlayerCharacter pc = new PlayerCharacter(tm, map.GetPathfinding(), new InstantVisuals(), new CombatFormation(), map, new Silent());
		pc.Teleport(new Vector2(0, 0));
		pc.AllowMovement();
		tm.Begin();

		// The first step is taken at once; an event begins while the next one waits its 0.07 seconds.
		pc.PathTo(new Vector2(4, 0));
		// Update(0) takes the first step to (1, 0).
		pc.Update(0);
		WorldEventsManager.CallEventBeganEvent();
		PlayerLoop.Wait(0.2f);
		// After 0.2 seconds, well past the 0.07-second delay, the player is still at (1, 0), so
		// the pending step was dropped.
		Assert.Equal(new Vector2(1, 0), pc.GraphPosition);

		pc.PathTo(new Vector2(4, 0));
		// Five updates with 0.1-second waits give room for the three steps still needed to reach
		// (4, 0).
		for (int i = 0; i < 5; i++)
		{
			pc.Update(0);
			PlayerLoop.Wait(0.1f);
		}
		Assert.Equal(new Vector2(4, 0), pc.GraphPosition);
	}

	[Fact]
	public void CharacterWithoutVisuals_MovesAndTeleportsOnTheGrid()
	{
		WorldMap map = Map(true, ".....", ".....");
		// Visuals are null, so the move is made on the grid alone.
		MapCharacter character = new MapCharacter(new TurnManager(), TurnType.Monster, map.GetPathfinding(), null, new CombatFormation(), map);
		character.Teleport(new Vector2(1, 1));
		character.Move(new Vector2(2, 1));

		Assert.Equal(new Vector2(2, 1), character.GraphPosition);
		// The destination box holds the character and the one it left is empty.
		Assert.Same(character, Grid.GetGridBoxAtGridPosition(2, 1).Occupant);
		Assert.Null(Grid.GetGridBoxAtGridPosition(1, 1).Occupant);
	}

	[Fact]
	public void StepSpots_ReachTheGridsFirstRowAndColumn()
	{
		WorldMap map = Map(true, ".....", ".....", ".....");
		PlayerCharacter pc = new PlayerCharacter(new TurnManager(), map.GetPathfinding(), new InstantVisuals(), new CombatFormation(), map, new Silent());
		pc.Teleport(new Vector2(1, 1));

		List<Vector2> spots = new DistanceFromPlayerCharacterSpotFilter(1, 5, 3).FindAppropriateLocations(pc);
		Assert.Equal(9, spots.Count);
		// (0, 0) is in the result, so row 0 and column 0 are reached.
		Assert.Contains(new Vector2(0, 0), spots);
	}

	[Fact]
	public void FireImp_ChasesTheNearestEnemy()
	{
		WorldMap map = Map(true, ".........", ".........", ".........");
		TurnManager tm = new TurnManager();
		List<MapCharacter> enemies = new List<MapCharacter>();
		// The lambda reads the list when called, so enemies added after construction are still
		// seen.
		ChasingMultiTargetEnemyCharacter imp = new ChasingMultiTargetEnemyCharacter(tm, map.GetPathfinding(), new InstantVisuals(), new CombatFormation(), map, () => enemies);
		imp.Teleport(new Vector2(4, 1));
		// The enemy at x = 8 is 4 tiles away, the one at x = 1 is 3, so the second is nearer.
		foreach (int x in new[] { 8, 1 })
		{
			MapCharacter enemy = new MapCharacter(tm, TurnType.Monster, map.GetPathfinding(), new InstantVisuals(), new CombatFormation(), map);
			enemy.Teleport(new Vector2(x, 1));
			enemies.Add(enemy);
		}

		tm.Begin();
		// After the turn the imp stands at x = 3, one step toward the enemy at x = 1.
		Assert.Equal(3f, imp.GraphPosition.x);
	}
}
