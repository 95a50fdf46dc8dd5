using System.Collections.Generic;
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
		_tm.RegisterToTurnBeginEvent(() => _log.Add("round"));
	}

	Taker Make(TurnType type, string name)
	{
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

		player.EndTurn();
		Assert.Equal(new[] { "city" }, _log);
		city.EndTurn();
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

		_tm.ForceTurnTypeTo(TurnType.Monster);
		Assert.Equal(new[] { "city", "monster" }, _log);
		// The cut-short object's late EndTurn changes nothing.
		city.EndTurn();
		Assert.Equal(new[] { "city", "monster" }, _log);

		_tm.ForceTurnTypeTo(TurnType.Player);
		Assert.Equal(new[] { "city", "monster", "round", "player" }, _log);
	}

	[Fact]
	public void TurnDelayer_HoldsTheLastTurnForItsTime_WhileUpdatesRun()
	{
		Taker player = Make(TurnType.Player, "player");
		new TurnDelayer(_tm, 0.5f);
		_tm.Begin();

		player.EndTurn();
		_tm.Update(0.3f);
		Assert.Equal(new[] { "player" }, _log);
		_tm.Update(0.3f);
		Assert.Equal(new[] { "player", "round", "player" }, _log);
	}
}
