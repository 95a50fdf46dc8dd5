/*
 * Drives a TurnManager with Taker objects that log when their turns begin. The tests check the
 * round order by turn type, which EndTurn calls count, what happens to destroyed and newly made
 * objects, and forced jumps and delays. Further tests cover building production, gold-cost
 * building and the roots animation letting go of the player's turn-end event. xUnit makes a new
 * instance for each test, so each test gets its own manager and log.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TurnTests : GameTest
{
	/// <summary>Writes its name to the log when its turn begins and keeps the turn until told to end it.</summary>
	class Taker : TurnBasedObject
	{
		readonly List<string> _log;
		readonly string _name;

		public Taker(TurnManager tm, TurnType type, List<string> log, string name) : base(tm, type)
		{
			_log = log;
			_name = name;
		}

		protected override void TurnBegin()
		{
			_log.Add(_name);
		}
	}

	readonly TurnManager _tm = new TurnManager();
	readonly List<string> _log = new List<string>();

	public TurnTests()
	{
		// Logs "round" when a new round begins; Begin does not fire it, so the first log entry is
		// the first turn holder.
		_tm.RegisterToTurnBeginEvent(() => _log.Add("round"));
	}

	Taker Make(TurnType type, string name)
	{
		// The base constructor registers the Taker with _tm, so making one is enough to join the
		// rounds.
		return new Taker(_tm, type, _log, name);
	}

	[Fact]
	public void Round_GivesEachTypeItsTurnInEnumOrder_ThenStartsANewRoundWithTheCallbacks()
	{
		Taker monster = Make(TurnType.Monster, "monster");
		Taker player = Make(TurnType.Player, "player");
		Taker city = Make(TurnType.City, "city");
		Taker npc = Make(TurnType.NuetralNPC, "npc");
		Taker city2 = Make(TurnType.City, "city2");

		_tm.Begin();
		Assert.Equal(new[] { "city" }, _log);
		// Objects end in the order they hold the turn: both cities, then Player, NuetralNPC and
		// Monster.
		foreach (Taker holder in new[] { city, city2, player, npc, monster })
		{
			holder.EndTurn();
		}
		// No Delayer exists, so that type is passed over.
		Assert.Equal(new[] { "city", "city2", "player", "npc", "monster", "round", "city" }, _log);
	}

	[Fact]
	public void EndTurn_CountsOnlyFromTheObjectHoldingTheTurn()
	{
		Taker city = Make(TurnType.City, "city");
		Taker player = Make(TurnType.Player, "player");
		Make(TurnType.Monster, "monster");
		_tm.Begin();

		// player does not hold the turn, so this call is ignored.
		player.EndTurn();
		Assert.Equal(new[] { "city" }, _log);
		city.EndTurn();
		// By now the turn has passed to player, so this second call changes nothing.
		city.EndTurn();
		Assert.Equal(new[] { "city", "player" }, _log);
	}

	[Fact]
	public void DestroyedObject_HandsOnItsTurnAndGetsNoMoreTurns()
	{
		Taker city = Make(TurnType.City, "city");
		Taker city2 = Make(TurnType.City, "city2");
		Taker player = Make(TurnType.Player, "player");
		_tm.Begin();

		// city2 is destroyed before its turn and is skipped; destroying city, which holds the
		// turn, hands the turn on to player.
		city2.Destroy();
		city.Destroy();
		Assert.Equal(new[] { "city", "player" }, _log);
		player.EndTurn();
		Assert.Equal(new[] { "city", "player", "round", "player" }, _log);
	}

	[Fact]
	public void ObjectMadeDuringItsTypesTurn_WaitsForTheNextRound()
	{
		Taker city = Make(TurnType.City, "city");
		Taker player = Make(TurnType.Player, "player");
		_tm.Begin();

		// Made during the City turn, so it gets its first turn only in the next round, after city.
		Make(TurnType.City, "newcity");
		city.EndTurn();
		player.EndTurn();
		Assert.Equal(new[] { "city", "player", "round", "city" }, _log);
		city.EndTurn();
		Assert.Equal("newcity", _log[_log.Count - 1]);
	}

	[Fact]
	public void ForceTurnTypeTo_SkipsTheTypesBetween_AndGoingBackStartsANewRound()
	{
		Taker city = Make(TurnType.City, "city");
		Make(TurnType.Player, "player");
		Make(TurnType.NuetralNPC, "npc");
		Make(TurnType.Monster, "monster");
		_tm.Begin();

		// The jump skips Player and NuetralNPC without starting their turns.
		_tm.ForceTurnTypeTo(TurnType.Monster);
		Assert.Equal(new[] { "city", "monster" }, _log);
		// The cut-short object's late EndTurn changes nothing.
		city.EndTurn();
		Assert.Equal(new[] { "city", "monster" }, _log);

		// Player comes before Monster, so forcing it starts a new round.
		_tm.ForceTurnTypeTo(TurnType.Player);
		Assert.Equal(new[] { "city", "monster", "round", "player" }, _log);
	}

	[Fact]
	public void TurnDelayer_HoldsTheLastTurnForItsTime_WhileUpdatesRun()
	{
		Taker player = Make(TurnType.Player, "player");
		// Not stored: its constructor registers it with _tm.
		new TurnDelayer(_tm, 0.5f);
		_tm.Begin();

		player.EndTurn();
		// The 0.5 s delay holds the turn: 0.3 s is not enough, 0.6 s is, and then the round
		// restarts.
		_tm.Update(0.3f);
		Assert.Equal(new[] { "player" }, _log);
		_tm.Update(0.3f);
		Assert.Equal(new[] { "player", "round", "player" }, _log);
	}

	/// <summary>Makes tools from iron and wood, one of each a turn.</summary>
	class Smithy : Building
	{
		public Smithy(GoodsManager goods) : base(Vector2.zero, null, goods)
		{
			AddConsumeData(HumanGood.Iron, 1);
			AddConsumeData(HumanGood.Wood, 1);
			AddProduceData(HumanGood.Food, 1);
		}

		protected override GarnishType GetGarnishType()
		{
			return GarnishType.None;
		}
	}

	[Fact]
	public void Building_ShortOfOneGood_ProducesNothingThatTurn()
	{
		GoodsManager goods = new GoodsManager();
		goods.AddGood(HumanGood.Wood, 5);
		Smithy smithy = new Smithy(goods);

		// Iron is missing, so the 5 wood produce nothing this turn.
		smithy.RunTurn();
		Assert.Equal(0, goods.GetQuantityOfGood(HumanGood.Food));
		goods.AddGood(HumanGood.Iron, 5);
		smithy.RunTurn();
		Assert.Equal(1, goods.GetQuantityOfGood(HumanGood.Food));
	}

	[Fact]
	public void GoldCostBuilding_WithNoOneListening_TakesItsGoldAndIsBuiltOnItsLastTurn()
	{
		InfluenceManager influence = new InfluenceManager(new InfluenceVisuals(null));
		influence.ModifyGold(60);
		GoldCostBuilding mine = new GoldCostBuilding(2, 50, influence, "Mine", null);

		// BeginBuilding takes the 50 gold at once, 60 - 50 = 10, and the second EndTurn finishes
		// the building.
		mine.BeginBuilding();
		Assert.Equal(10, influence.Gold);
		mine.EndTurn();
		Assert.False(mine.IsBuilt());
		mine.EndTurn();
		Assert.True(mine.IsBuilt());
	}

	[Fact]
	public void Roots_StopListeningToThePlayersTurnEndsOnceTheirTurnsAreOver()
	{
		PlayerCharacter pc = new PlayerCharacter(_tm, null, null, new CombatFormation(), null, null);
		// TurnEndEvent is not public, so reflection counts its listeners before and after the
		// casts.
		FieldInfo turnEnd = typeof(MapCharacter).GetField("TurnEndEvent", BindingFlags.Instance | BindingFlags.NonPublic);
		int listeners = ((Delegate)turnEnd.GetValue(pc)).GetInvocationList().Length;
		MultiTurnWorldSpellAnimation roots = WorldSpellAnimationFactory.CreateRootsAnimation();

		for (int cast = 0; cast < 3; cast++)
		{
			roots.BeginAnimation(new Vector2(2, 2), () => { });
			// Each cast counts down 2 turns and the two EndTurn calls use them up; three casts
			// show that none leaves a listener behind.
			roots.PrepareTurnCountdown(pc, 2);
			pc.EndTurn();
			pc.EndTurn();
		}
		Assert.Equal(listeners, ((Delegate)turnEnd.GetValue(pc)).GetInvocationList().Length);
	}
}
