/*
 * Checks world generation and what depends on it: landmass size and connectivity, garnish
 * placement, spawn tiles, water bodies, capital placement, spawn location choice and random
 * encounter building. Generated maps use a fixed UnityEngine.Random seed so each run sees the same
 * map; the other tests build maps from text rows through PathfindingTests.Map. Private results are
 * read by reflection, and tests whose code needs a turn manager register one first through
 * FactoryRegistrationManager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MapGenerationTests : GameTest
{
	static WorldMap Create(int width, int height, int seed)
	{
		// Seeding before CreateMap makes the map repeatable, so the area and garnish bounds hold
		// for one known map.
		UnityEngine.Random.seed = seed;
		WorldMap map = new WorldMap();
		// No tile manager is given, so the map is made without visuals.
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
		// Flood fill from the first land cell through the four side neighbours; reached.Add is
		// false for a cell already seen, so each cell is pushed once.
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
		// Equal counts mean every land cell was reached from the first, so all land is one piece.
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
		// The longer side, 50 here, so spawn tiles must sit at 6 or 44 along the x axis.
		int length = Mathf.Max(width, height);

		for (int i = 0; i < 20; i++)
		{
			Vector2 tile = map.GetRandomSpawnTile();
			// Reads the coordinate along the longer axis; on a tall map that would be y.
			int along = (int)(width > height ? tile.x : tile.y);
			Assert.True(along == 6 || along == length - 6, "spawn at " + tile);
			Assert.True(map.IsLand((int)tile.x, (int)tile.y), "spawn in water at " + tile);
		}
	}

	[Fact]
	public void BodiesOfWater_HoldEachTileOnce()
	{
		// Two rows of three ocean tiles form one 3 × 2 block, so one lake of 6 tiles.
		WorldMap map = PathfindingTests.Map(false, "......", ".~~~..", ".~~~..", "......");
		MapData data = new MapData(map);
		data.Init();

		List<List<Vector2>> lakes = (List<List<Vector2>>)typeof(MapData).GetField("_lakes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(data);
		Assert.Single(lakes);
		Assert.Equal(6, lakes[0].Count);
		// Distinct catches a tile listed twice, which the count alone would miss.
		Assert.Equal(6, lakes[0].Distinct().Count());
	}

	[Fact]
	public void Capital_OnAMapTooShortForAnExtremeBand_TakesTheFarthestCandidate()
	{
		// 20 tiles long: from a start at one end, every candidate is Low or Medium.
		WorldMap map = PathfindingTests.Map(true, Enumerable.Repeat("....................", 10).ToArray());
		// Registered before the encounter creator runs, as the locations it builds need a turn
		// manager.
		FactoryRegistrationManager.RegisterTurnManager(new TurnManager());
		new EnemyUnitSpawnManager(null, null);
		// Locations hang their tooltips from it, as in the Game scene.
		new GameObject("DescriptionAnchor");
		// The player's start is (1, 5), at the left end of the 20-tile row.
		new WorldEncounterCreator(map, null, null, new Vector2(1, 5)).CreateCombatEncounters();

		Vector3 capital = map.GetCapitalCityLocation();
		List<Vector2> at = new List<Vector2>();
		// Finds the tile whose upper-level world position equals the capital's; exactly one must
		// match.
		map.ForEachInMap((x, y) => { if (Grid.GetUpperLevelGridPosition(x, y) == capital) at.Add(new Vector2(x, y)); });
		Assert.Single(at);
		// x from 13 to 19 is the far side of the map from a start at x = 1.
		Assert.InRange(at[0].x, 13, 19);
	}

	[Fact]
	public void SpawnLocation_IsPickedAmongFewerThanThreeFarEnoughLocations()
	{
		MapCharacter player = new MapCharacter(new TurnManager(), TurnType.Player, null, null, new CombatFormation(), null);
		// near is 2 and far 9 tiles along x; both are registered with the manager the static
		// lookup draws from.
		EnemyUnitSpawnManager spawns = new EnemyUnitSpawnManager(player, null);
		LocationStatus near = new LocationStatus(true, new Vector2(2, 0), null, null, "Farmstead", CombatEncounterData.EncounterDifficulty.Low);
		LocationStatus far = new LocationStatus(true, new Vector2(9, 0), null, null, "Farmstead", CombatEncounterData.EncounterDifficulty.Low);
		spawns.RegisterLocationStatus(near);
		spawns.RegisterLocationStatus(far);

		for (int i = 0; i < 10; i++)
		{
			// Ten draws all return far, so near is never picked.
			Assert.Same(far, EnemyUnitSpawnManager.GetRandomSpawningLocation());
		}
	}

	[Fact]
	public void RandomEncounter_ThatFillsItsArmyWithBudgetLeft_IsThatArmy()
	{
		FactoryRegistrationManager.RegisterTurnManager(new TurnManager());
		// One difficulty costing exactly 9 with an army of at most 2, and one enemy type costing
		// 1: two Militia fill the army with only 2 spent and 7 of the budget left.
		RandomEncounterGenerator generator = new RandomEncounterGenerator(
			new[] { new RandomEncounterGenerator.EncounterDifficultyDetails { _encounterDifficulty = CombatEncounterData.EncounterDifficulty.Low, _minEncounterCost = 9, _maxEncounterCost = 9, _maxArmySize = 2 } },
			new[] { new RandomEncounterGenerator.EnemyDetails { _character = CombatFactory.CombatCharacterType.Militia, _cost = 1, _groupAffiliation = new List<EnemyAffiliation> { EnemyAffiliation.Human } } },
			null);

		// Run on a worker thread with a 5-second limit, so a generator that never stops fails the
		// assert instead of blocking the test run.
		Task<MapCharacter> made = Task.Run(() => generator.CreateRandomEncounter(CombatEncounterData.EncounterDifficulty.Low, EnemyAffiliation.Human));
		Assert.True(made.Wait(5000), "the encounter is still being made");
		// The finished encounter holds exactly the two Militia that fill the army.
		Assert.Equal(2, made.Result.Formation.Characters.Count);
	}
}
