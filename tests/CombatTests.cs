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
		Assert.Equal(7, barbarian.HP);
		foreach (CombatCharacter character in militia) Assert.True(character.Visuals.GetGameObject() == null, "the dead stay on the field");
	}
}
