/*
 * Runs whole fights and single actions frame by frame, with characters and actions from the game's
 * factories. Fight makes a driver for the two formations, begins it and calls PlayerLoop.Frame and
 * then the driver's Update on every frame until the driver reports the end. The tests on single
 * actions run Wait instead, which runs frames only, so the actions' animations and their callbacks
 * can finish. Each test gets two fresh formations and a counter of end reports.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	readonly CombatFormation _attackers = new CombatFormation();
	readonly CombatFormation _defenders = new CombatFormation();
	int _finished;

	/// <summary>Runs the fight as CombatOwner does, a driver update each frame, until it reports the end (at most a minute).</summary>
	CombatDriver Fight()
	{
		CombatDriver driver = CombatFactory.CreateCombatDriver(_attackers, _defenders);
		driver.BeginCombat();
		driver.RegisterToCombatFinishedEvent(() => _finished++);
		// 30 * 60 = 1800 frames, a minute of game time at 30 frames a second; the loop also stops
		// on the first end report.
		for (int frame = 0; frame < 30 * 60 && _finished == 0; frame++)
		{
			PlayerLoop.Frame();
			driver.Update();
		}
		return driver;
	}

	[Fact]
	public void Fight_GoesOnUntilASideIsDead_RemovesTheDead_AndReportsTheEndOnce()
	{
		CombatCharacter barbarian = HumanEnemyCombatFactory.CreateBarbarian();
		_attackers.AddCharacter(barbarian);
		CombatCharacter[] militia = { HumanEnemyCombatFactory.CreateMilitia(), HumanEnemyCombatFactory.CreateMilitia() };
		int killed = 0;
		_defenders.ParticipantKilledEvent += character => killed++;
		foreach (CombatCharacter character in militia) _defenders.AddCharacter(character);

		CombatDriver driver = Fight();
		// Thirty more frames after the end check that the end is not reported a second time.
		for (int frame = 0; frame < 30; frame++)
		{
			PlayerLoop.Frame();
			driver.Update();
		}

		Assert.Equal(1, _finished);
		Assert.Equal(2, killed);
		Assert.Empty(_defenders.Characters);
		Assert.True(driver.CombatModule.IsFinished);
		// Turn 1: both militia hit (1 each) and one falls; turn 2: the last one hits and falls.
		Assert.Equal(2, driver.CombatModule.TurnsRun);
		// The Barbarian's 10 HP less three 1-point hits, two in the first turn and one in the
		// second, gives 7.
		Assert.Equal(7, barbarian.HP);
		foreach (CombatCharacter character in militia) Assert.True(character.Visuals.GetGameObject() == null, "the dead stay on the field");
	}

	/// <summary>Runs frames for the given seconds of game time.</summary>
	static void Wait(float seconds)
	{
		// Runs seconds * 30 frames, 150 for Wait(5); as the loop compares frame < seconds * 30, a
		// fraction of a frame counts as a whole one.
		for (int frame = 0; frame < seconds * 30; frame++) PlayerLoop.Frame();
	}

	[Fact]
	public void Round_WithNoActionQueued_StillFinishesPreparing()
	{
		int prepared = 0;
		ActionRunner runner = new ActionRunner(new List<ICombatAction>(), new List<ICombatAction>(), _attackers.Characters, _defenders.Characters);
		// With both queues empty the callback must still run, and run at once, since it is checked
		// on the next line.
		runner.PrepareActionsForExecution(() => prepared++);
		Assert.Equal(1, prepared);
	}

	[Fact]
	public void Rally_EachTargetActsOnce_AndTheRallyCompletesOnce_EvenWithNoTargetLeft()
	{
		CombatCharacter owner = HumanEnemyCombatFactory.CreateBarbarian();
		CombatCharacter[] allies = { HumanEnemyCombatFactory.CreateMilitia(), HumanEnemyCombatFactory.CreateMilitia() };
		_attackers.AddCharacter(owner);
		foreach (CombatCharacter ally in allies) _attackers.AddCharacter(ally);
		CombatCharacter enemy = HumanEnemyCombatFactory.CreateBarbarian();
		_defenders.AddCharacter(enemy);
		// The driver is made but never begun or updated; only the rally's own calls and Wait drive
		// what follows.
		CombatFactory.CreateCombatDriver(_attackers, _defenders);
		AdrenalineAction rally = new AdrenalineAction(new AllTargetPicker(new AllyTargetFilter(new TargetFilterSpecifiedCharacterRule(owner))),
			CombatAnimationFactory.CreateAdrenalineAnimation(), new NoCostActionPurchaser(), owner, true, true, "Adrenaline", "Adrenaline");
		int completed = 0;

		rally.PrepareForExecute(_attackers.Characters, _defenders.Characters, () => {});
		rally.Execute(_attackers.Characters, _defenders.Characters, () => completed++);
		Wait(5);
		Assert.Equal(1, completed);
		// The two Militia allies are the targets and each acts once for 1 damage, so the enemy
		// Barbarian goes 10 to 8.
		Assert.Equal(8, enemy.HP);

		// The picked allies fall before the rally runs.
		rally.PrepareForExecute(_attackers.Characters, _defenders.Characters, () => {});
		// Five damage kills each Militia, so the rally has no living target left and must still
		// report its end exactly once.
		foreach (CombatCharacter ally in allies) ally.Damage(5);
		rally.Execute(_attackers.Characters, _defenders.Characters, () => completed++);
		Wait(5);
		Assert.Equal(2, completed);
	}

	[Fact]
	public void Reinforcements_JoinOnceAtTheirOwnFightsTurnEnd()
	{
		CombatCharacter barbarian = HumanEnemyCombatFactory.CreateBarbarian();
		_attackers.AddCharacter(barbarian);
		_defenders.AddCharacter(HumanEnemyCombatFactory.CreateMilitia());
		CombatDriver first = CombatFactory.CreateCombatDriver(_attackers, _defenders);
		CombatCharacter shadow = AllyFactory.CreateShadow(), trap = AllyFactory.CreateTrap();
		_attackers.AddReinforcementCharacter(shadow);
		// The first turn end brings in the shadow, and the second brings in only the trap, so the
		// list is the Barbarian, shadow, trap with none of them added twice.
		first.CombatModule.FinishThisTurn();
		_attackers.AddReinforcementCharacter(trap);
		first.CombatModule.FinishThisTurn();
		Assert.Equal(new[] { barbarian, shadow, trap }, _attackers.Characters);
		first.CleanupCombat();

		// Once its fight is over, the formation takes no part in the turn ends of another fight.
		CombatCharacter darkness = AllyFactory.CreateDarkness();
		_attackers.AddReinforcementCharacter(darkness);
		CombatFormation others = new CombatFormation(), enemies = new CombatFormation();
		others.AddCharacter(HumanEnemyCombatFactory.CreateBarbarian());
		enemies.AddCharacter(HumanEnemyCombatFactory.CreateMilitia());
		// A turn end in a fight that does not hold _attackers must leave the queued darkness out
		// of it.
		CombatFactory.CreateCombatDriver(others, enemies).CombatModule.FinishThisTurn();
		Assert.DoesNotContain(darkness, _attackers.Characters);
	}

	[Fact]
	public void FloatingEye_BurnsABackRowFighter()
	{
		CreateEmptyManaSystem();
		CombatCharacter eye = MagicEnemyFactory.CreateFloatingEye();
		_attackers.AddCharacter(eye);
		CombatCharacter militia = HumanEnemyCombatFactory.CreateMilitia(), archer = HumanEnemyCombatFactory.CreateArcher();
		_defenders.AddCharacter(militia);
		_defenders.AddCharacter(archer);
		CombatFactory.CreateCombatDriver(_attackers, _defenders);
		int done = 0;

		// The eye picks its action, and the callback prepares and runs it straight away, with done
		// counting its end.
		eye.BeginPickingAction(_attackers.Characters, _defenders.Characters, (action, owner) => {
			action.PrepareForExecute(_attackers.Characters, _defenders.Characters, () => {});
			action.Execute(_attackers.Characters, _defenders.Characters, () => done++);
		});
		Wait(5);
		Assert.Equal(1, done);
		// Of the two defenders, the archer added second is the one that dies.
		Assert.True(archer.IsDead);
		Assert.False(militia.IsDead);
	}

	[Fact]
	public void EachApprenticeCountsAsItsOwnType()
	{
		_attackers.AddCharacter(CombatFactory.CreateCombatCharacter("Apprentice22"));
		_attackers.AddCharacter(CombatFactory.CreateCombatCharacter("Apprentice23"));
		// Each of the two apprentice names counts as a type of its own, 1 each, not 2 under one
		// type.
		Assert.Equal(1, _attackers.GetNumParticipantsOfType(CombatFactory.CombatCharacterType.Apprentice22));
		Assert.Equal(1, _attackers.GetNumParticipantsOfType(CombatFactory.CombatCharacterType.Apprentice23));
	}
}
