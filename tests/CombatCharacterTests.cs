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
		_barbarian.DamagedEvent += damage => _damaged += damage;
	}

	[Fact]
	public void Block_AbsorbsDamageFirst_AndLastsOnlyForTheTurn()
	{
		_barbarian.AddBlock(3);
		_barbarian.Damage(2);
		Assert.Equal(10, _barbarian.HP);
		Assert.Equal(1, _barbarian.Block);

		_barbarian.Damage(4);
		Assert.Equal(7, _barbarian.HP);
		Assert.Equal(0, _barbarian.Block);
		// Only the HP lost is reported.
		Assert.Equal(3, _damaged);

		_barbarian.AddBlock(5);
		_barbarian.CombatTurnEnded();
		_barbarian.Damage(2);
		Assert.Equal(5, _barbarian.HP);
	}

	[Fact]
	public void Armor_ReducesEachHitBeforeBlock_TimedArmorEndsAtTheNextTurn()
	{
		new ArmorEffect(_barbarian, 2);
		new ArmorEffect(_barbarian, 1, 1);
		_barbarian.AddBlock(1);

		_barbarian.Damage(2);
		Assert.Equal(10, _barbarian.HP);
		Assert.Equal(1, _barbarian.Block);
		_barbarian.Damage(5);
		Assert.Equal(9, _barbarian.HP);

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

		_barbarian.Damage(25);
		_barbarian.Damage(3);
		Assert.Equal(0, _barbarian.HP);
		Assert.True(_barbarian.IsDead);
		Assert.Equal(1, died);
		Assert.Equal(1, killed);
		Assert.True(_formation.IsFinished());
	}
}
