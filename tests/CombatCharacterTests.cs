/*
 * Tests a combat character made by the game's factory: block, armor, healing, death, and the
 * ally-strength effect that spreads a bonus over a formation. The constructor gives each test a
 * fresh Barbarian in a fresh formation, plus a total of the damage that DamagedEvent reports, so
 * no test sees another's state.
 */
using Xunit;

public class CombatCharacterTests : GameTest
{
	readonly CombatCharacter _barbarian;
	readonly CombatFormation _formation = new CombatFormation();
	int _damaged;

	/// <summary>A Barbarian (10 HP) made by the game's factory, in a formation.</summary>
	public CombatCharacterTests()
	{
		_barbarian = HumanEnemyCombatFactory.CreateBarbarian();
		_formation.AddCharacter(_barbarian);
		// Sums every amount DamagedEvent hands out; the first test checks this total against the
		// HP actually lost.
		_barbarian.DamagedEvent += damage => _damaged += damage;
	}

	[Fact]
	public void Block_AbsorbsDamageFirst_AndLastsOnlyForTheTurn()
	{
		// Block 3 takes a 2-point hit whole, so HP stays 10 and block drops to 1; the next 4-point
		// hit uses that last block and HP falls 10 to 7.
		_barbarian.AddBlock(3);
		_barbarian.Damage(2);
		Assert.Equal(10, _barbarian.HP);
		Assert.Equal(1, _barbarian.Block);

		_barbarian.Damage(4);
		Assert.Equal(7, _barbarian.HP);
		Assert.Equal(0, _barbarian.Block);
		// Only the HP lost is reported.
		Assert.Equal(3, _damaged);

		// The block of 5 is dropped by CombatTurnEnded, so the 2-point hit that follows goes
		// straight to HP, 7 to 5.
		_barbarian.AddBlock(5);
		_barbarian.CombatTurnEnded();
		_barbarian.Damage(2);
		Assert.Equal(5, _barbarian.HP);
	}

	[Fact]
	public void Armor_ReducesEachHitBeforeBlock_TimedArmorEndsAtTheNextTurn()
	{
		// A lasting armor of 2 and a timed armor of 1 make 3 off each hit, so the 2-point hit does
		// nothing and leaves the block at 1; the 5-point hit becomes 2, of which the block takes 1
		// and HP 1 (10 to 9).
		new ArmorEffect(_barbarian, 2);
		new ArmorEffect(_barbarian, 1, 1);
		_barbarian.AddBlock(1);

		_barbarian.Damage(2);
		Assert.Equal(10, _barbarian.HP);
		Assert.Equal(1, _barbarian.Block);
		_barbarian.Damage(5);
		Assert.Equal(9, _barbarian.HP);

		// Once BeginTurn has run, only the armor of 2 is left, so a 5-point hit costs 3 HP, 9 to
		// 6.
		_barbarian.BeginTurn();
		_barbarian.Damage(5);
		Assert.Equal(6, _barbarian.HP);
	}

	[Fact]
	public void Heal_StopsAtMaxHP()
	{
		_barbarian.Damage(4);
		_barbarian.Heal(10);
		Assert.Equal(_barbarian.MaxHP, _barbarian.HP);
	}

	[Fact]
	public void LethalDamage_KillsOnce_AndTellsTheFormation()
	{
		int died = 0, killed = 0;
		_barbarian.DiedEvent += () => died++;
		_formation.ParticipantKilledEvent += character => killed++;

		// 25 damage on 10 HP stops HP at 0; the second hit on the dead Barbarian must not raise
		// DiedEvent or the formation's kill event again.
		_barbarian.Damage(25);
		_barbarian.Damage(3);
		Assert.Equal(0, _barbarian.HP);
		Assert.True(_barbarian.IsDead);
		Assert.Equal(1, died);
		Assert.Equal(1, killed);
		Assert.True(_formation.IsFinished());
	}

	[Fact]
	public void AllyStrength_GivesItsWholeIncreaseToTheOthers_AndTakesItBackOnceWhenTheOwnerDies()
	{
		CombatCharacter owner = HumanEnemyCombatFactory.CreateMilitia();
		AllyStrengthIncreasingEffect effect = new AllyStrengthIncreasingEffect(2, string.Empty, string.Empty);
		effect.ApplyTrait(owner, null);
		_formation.AddCharacter(owner);
		CombatCharacter joiner = HumanEnemyCombatFactory.CreateMilitia();
		_formation.AddCharacter(joiner);
		// The owner's +2 goes to everyone else in the formation, members there before it and later
		// joiners alike: the Barbarian's 2 becomes 4 and the joiner Militia's 1 becomes 3, while
		// the owner keeps its own 1.
		Assert.Equal(4, _barbarian.Strength);
		Assert.Equal(3, joiner.Strength);
		Assert.Equal(1, owner.Strength);

		// Five damage kills the Militia owner and takes the bonus back: the late joiner stays at
		// 1, and the RemoveTrait after it takes nothing more, so the Barbarian is at 2, not 0.
		owner.Damage(5);
		CombatCharacter late = HumanEnemyCombatFactory.CreateMilitia();
		_formation.AddCharacter(late);
		effect.RemoveTrait(owner, null);
		Assert.Equal(2, _barbarian.Strength);
		Assert.Equal(1, joiner.Strength);
		Assert.Equal(1, late.Strength);
	}

	[Fact]
	public void AllyStrength_RemovedOrOwnerMoved_LeavesTheFormationItLeftAsBefore()
	{
		CombatCharacter loner = HumanEnemyCombatFactory.CreateMilitia();
		AllyStrengthIncreasingEffect unused = new AllyStrengthIncreasingEffect(2, string.Empty, string.Empty);
		// Applying and removing the effect on a character in no formation must leave no trace on
		// any other formation.
		unused.ApplyTrait(loner, null);
		unused.RemoveTrait(loner, null);

		CombatCharacter owner = HumanEnemyCombatFactory.CreateMilitia();
		AllyStrengthIncreasingEffect effect = new AllyStrengthIncreasingEffect(2, string.Empty, string.Empty);
		effect.ApplyTrait(owner, null);
		_formation.AddCharacter(owner);
		// Removing the effect while the owner is in the formation takes the +2 back from the
		// Barbarian and stops it from reaching the later joiner.
		effect.RemoveTrait(owner, null);
		CombatCharacter joiner = HumanEnemyCombatFactory.CreateMilitia();
		_formation.AddCharacter(joiner);
		Assert.Equal(2, _barbarian.Strength);
		Assert.Equal(1, joiner.Strength);

		// The owner moves to another formation: the bonus goes with it.
		new AllyStrengthIncreasingEffect(2, string.Empty, string.Empty).ApplyTrait(owner, null);
		Assert.Equal(4, _barbarian.Strength);
		CombatFormation other = new CombatFormation();
		CombatCharacter ally = HumanEnemyCombatFactory.CreateMilitia();
		other.AddCharacter(ally);
		// Joining the other formation moves the bonus: the ally there gets 1+2=3, while in the old
		// formation the Barbarian drops back to 2 and the newcomer gets none.
		other.AddCharacter(owner);
		CombatCharacter newcomer = HumanEnemyCombatFactory.CreateMilitia();
		_formation.AddCharacter(newcomer);
		Assert.Equal(2, _barbarian.Strength);
		Assert.Equal(1, newcomer.Strength);
		Assert.Equal(3, ally.Strength);
	}
}
