/*
 * Builds each kind of reward from a RewardData and checks its effect on the fixture's mana, gold,
 * influence, notoriety, army and story variables, and what CanAfford answers for costs. The
 * constructor registers the variables and the sorcerer with the factories and gives
 * EventRewardFactory a player character holding the army. The tests rely on later rewards acting
 * on these same objects. Give requires each reward to run its callback once before returning.
 */
using UnityEngine;
using Xunit;
using Type = RewardData.RewardType;

/// <summary>
/// Rewards made from their content data (RewardData, as the event JSON gives them) by
/// EventRewardFactory, applied to the parts of the game module they act on. The rewards that need
/// the Game scene (souls, spells, artifacts, location state, events, fights, spawns, win) are left
/// to the job tests.
/// </summary>
public class RewardTests : GameTest
{
	/// <summary>
	/// Starts with no mana of any type, which the totals asserted below depend on.
	/// </summary>
	readonly SorcererManaSystem _mana;
	readonly InfluenceManager _influence = new InfluenceManager(new InfluenceVisuals(null));
	readonly NotorietyManager _notoriety = new NotorietyManager(new NotorietyVisuals(null), null);
	readonly StoryEventVariables _variables = new StoryEventVariables();
	readonly CombatFormation _army = new CombatFormation();
	readonly CombatCharacter _sorcerer;
	/// <summary>
	/// Counts reward callbacks; Give checks it rose by exactly one.
	/// </summary>
	int _given;

	public RewardTests()
	{
		_mana = CreateEmptyManaSystem();
		FactoryRegistrationManager.RegisterStoryEventVariables(_variables);
		// The player on the map holds the army, the sorcerer first, as CharacterFactory.CreatePlayer sets it up.
		_sorcerer = HumanEnemyCombatFactory.CreateBarbarian();
		_army.AddCharacter(_sorcerer);
		FactoryRegistrationManager.RegisterCombatSorcerer(_sorcerer);
		// Army and health rewards reach _army and the sorcerer through this player character.
		EventRewardFactory._playerCharacter = new MapCharacter(new TurnManager(), TurnType.Player, null, null, _army, null);
	}

	static IReward Make(Type type, int amount = 0)
	{
		// Only the type and amount are set, so this serves the kinds that need no other field.
		return new RewardData { _type = type, _amount = amount }.CreateRewardObject();
	}

	/// <summary>Gives the reward, which must call back at once so the choice's next reward follows.</summary>
	void Give(IReward reward)
	{
		int before = _given;
		// A deferred or repeated callback fails the assert below.
		reward.Reward(() => _given++);
		Assert.Equal(before + 1, _given);
	}

	[Fact]
	public void ManaRewards_AddToOrPayFromTheirOwnPool()
	{
		_mana.AddWaterMana(5);
		Give(Make(Type.FireMana, 2));
		Give(Make(Type.EarthMana, 1));
		// Paying 3 water from the 5 held leaves 2.
		Give(Make(Type.WaterMana, -3));

		Assert.Equal(2, _mana.FireMana);
		Assert.Equal(1, _mana.EarthMana);
		Assert.Equal(2, _mana.WaterMana);
		// With 2 water left, a 3 water cost is refused, while a 2 fire cost is allowed with
		// exactly 2 fire held.
		Assert.False(Make(Type.WaterMana, -3).CanAfford());
		Assert.True(Make(Type.FireMana, -2).CanAfford());
	}

	[Fact]
	public void RandomManaReward_GivesOrTakesThatManyInAll()
	{
		// The 4 is spread over the three types, so only the sum is fixed.
		Give(Make(Type.RandomMana, 4));
		Assert.Equal(4, _mana.FireMana + _mana.EarthMana + _mana.WaterMana);

		Assert.True(Make(Type.RandomMana, -3).CanAfford());
		Give(Make(Type.RandomMana, -3));
		Assert.Equal(1, _mana.FireMana + _mana.EarthMana + _mana.WaterMana);
		// After 4 - 3 only 1 mana remains in all, so taking 2 is refused.
		Assert.False(Make(Type.RandomMana, -2).CanAfford());
	}

	[Fact]
	public void ManaTransfer_MovesTheWholePoolAcross()
	{
		_mana.AddFireMana(3);
		_mana.AddWaterMana(1);
		// Pulling from fire and pushing into water moves all 3 fire across: 1 + 3 = 4 water.
		Give(new RewardData { _type = Type.ManaTransfer, _pullType = EventManaTransfer.ManaType.Fire, _pushType = EventManaTransfer.ManaType.Water }.CreateRewardObject());

		Assert.Equal(0, _mana.FireMana);
		Assert.Equal(4, _mana.WaterMana);
	}

	[Fact]
	public void GoldAndInfluenceRewards_PayOnlyWhatIsHeld_AndGoldPerTurnComesAtTurnEnd()
	{
		_influence.ModifyGold(10);
		Assert.False(Make(Type.Gold, -30).CanAfford());
		// With 10 gold held, a 30 cost is refused and paying 10 empties the gold; the 3 per turn
		// is added only at EndTurn.
		Give(Make(Type.Gold, -10));
		Give(Make(Type.GoldPerTurn, 3));
		Assert.Equal(0, _influence.Gold);
		_influence.EndTurn();
		Assert.Equal(3, _influence.Gold);

		Give(Make(Type.Influence, 2));
		// The 2 influence just given covers a cost of 2 but not 3.
		Assert.False(Make(Type.Influence, -3).CanAfford());
		Give(Make(Type.Influence, -2));
		Assert.Equal(0, _influence.Influence);
	}

	[Fact]
	public void NotorietyRewards_RaiseTheValueAndThePerTurnRate()
	{
		Give(Make(Type.Notoriety, 5));
		Give(Make(Type.NotorietyPerTurn, 2));
		Assert.Equal(5, _notoriety.Value);
		// The rate here is 3, the reward's 2 on top of 1 already there, so 5 becomes 8, and a -3
		// later brings the rate to zero.
		_notoriety.EndTurn();
		Assert.Equal(8, _notoriety.Value);

		// A rate brought to zero adds nothing at turn end.
		Give(Make(Type.NotorietyPerTurn, -3));
		_notoriety.EndTurn();
		Assert.Equal(8, _notoriety.Value);
	}

	[Fact]
	public void ArmyRewards_AllyJoinsUnlessTheArmyIsFull_RemoveUnitTakesOneOfItsType()
	{
		// Size 2 leaves room for one ally beside the sorcerer.
		_army.MaxArmySize = 2;
		IReward ally = new RewardData { _type = Type.Ally, _character = CombatFactory.CombatCharacterType.Militia }.CreateRewardObject();
		IReward remove = new RewardData { _type = Type.RemoveUnit, _character = CombatFactory.CombatCharacterType.Militia }.CreateRewardObject();
		// No militia is in the army yet, so removing one is refused.
		Assert.False(remove.CanAfford());

		Assert.True(ally.CanAfford());
		Give(ally);
		Assert.Equal("Militia", _army.Characters[1].Name);
		Assert.False(ally.CanAfford());
		// _forceAffordable makes CanAfford true even though the army is full.
		Assert.True(new RewardData { _type = Type.Ally, _character = CombatFactory.CombatCharacterType.Militia, _forceAffordable = true }.CreateRewardObject().CanAfford());

		Assert.True(remove.CanAfford());
		Give(remove);
		// Removing the militia leaves only the sorcerer.
		Assert.Equal(new[] { _sorcerer }, _army.Characters);
	}

	[Fact]
	public void HealthRewards_DamageSelfHurtsTheSorcerer_HealRestoresTheWholeArmy()
	{
		CombatCharacter soldier = HumanEnemyCombatFactory.CreateSoldier();
		_army.AddCharacter(soldier);
		soldier.Damage(3);

		// DamageSelf hits only the sorcerer; 4 damage brings it to 6.
		Give(Make(Type.DamageSelf, 4));
		Assert.Equal(6, _sorcerer.HP);
		// Heal needs no amount; it restores the sorcerer and the soldier damaged earlier.
		Give(Make(Type.Heal));
		Assert.Equal(_sorcerer.MaxHP, _sorcerer.HP);
		Assert.Equal(soldier.MaxHP, soldier.HP);
	}

	[Fact]
	public void StoryVariableReward_SetsTheVariable()
	{
		Give(new RewardData { _type = Type.StoryVariable, _variableName = "metTheWitch", _value = 2 }.CreateRewardObject());
		// The variable is read back as a float.
		Assert.Equal(2f, _variables.GetVariable("metTheWitch"));
	}

	[Fact]
	public void RandomReward_PicksOnlyAmongTheAffordableRewards()
	{
		RewardData random = new RewardData { _type = Type.Random, _rewards = new[]
		{
			new RewardData { _type = Type.FireMana, _amount = -100 },
			new RewardData { _type = Type.WaterMana, _amount = 1 },
		} };
		// The -100 fire loss can never be afforded from empty fire, so each of the ten picks must
		// be the water gain: 10 water and 0 fire.
		for (int i = 0; i < 10; i++)
		{
			Give(random.CreateRewardObject());
		}
		Assert.Equal(0, _mana.FireMana);
		Assert.Equal(10, _mana.WaterMana);
	}

	[Fact]
	public void RandomReward_WithNothingAffordable_CannotBeChosen_AndGivesNothingWhenAnEarlierRewardPaidItAway()
	{
		_influence.ModifyGold(10);
		RewardData random = new RewardData { _type = Type.Random, _rewards = new[] { new RewardData { _type = Type.Gold, _amount = -10 } } };
		// Its only entry costs 20 gold against the 10 held, so the random reward itself is
		// refused.
		Assert.False(new RewardData { _type = Type.Random, _rewards = new[] { new RewardData { _type = Type.Gold, _amount = -20 } } }.CreateRewardObject().CanAfford());

		// A choice paying 10 gold, then a random loss of 10 gold: both affordable when offered.
		IReward cost = Make(Type.Gold, -10);
		IReward gift = random.CreateRewardObject();
		Assert.True(cost.CanAfford() && gift.CanAfford());
		Give(cost);
		// Once cost has paid the 10 gold, the random loss is no longer affordable and gives
		// nothing, but it still calls back, and gold stays at 0.
		Give(gift);
		Assert.Equal(0, _influence.Gold);
	}

	/// <summary>The soul button of the soul eater, pressed by the test.</summary>
	class SoulButton : ISoulEaterVisuals
	{
		/// <summary>
		/// Init stores the callback the soul eater passes in, so the test can press the button
		/// directly.
		/// </summary>
		public SoulEaterVisualSpace.GenerateManaHitDelegate Press;

		public void UpdateSoulQuantity(int souls, int manaGenerated) { }

		public void Init(SoulEaterVisualSpace.GenerateManaHitDelegate buttonCallback, SoulEaterVisualSpace.CanUseDelegate canUseCallback, SoulManagementSheet soulManagementSheet)
		{
			Press = buttonCallback;
		}
	}

	/// <summary>Rolls the last choice every time: the Illusionist's shadow mana among the mana types.</summary>
	class LastChoice : IRandomAdapter
	{
		/// <summary>
		/// Returns the highest value in the end-exclusive range.
		/// </summary>
		public int Range(int start, int end) { return end - 1; }
		public float Range(float start, float end) { return end; }
		public float Value() { return 1; }
	}

	[Fact]
	public void AffinityArtifact_SoulsThatGaveShadowMana_GiveTheBonusOnlyOnceAtTheNextFireGain()
	{
		ShadowManaFactory.AddShadowManaToGame();
		SoulButton button = new SoulButton();
		SoulEater soulEater = new SoulEater(2, null, _sorcerer, button, _mana, null);
		// Ties the fire affinity artifact to this mana system and soul eater and applies it to the
		// sorcerer.
		SorcererArtifactFactory.CreateFireAffinity(_mana, soulEater).ApplyTrait(_sorcerer, null);

		// Both presses roll the last choice and give no fire. The static random source is restored
		// before the assert so other tests do not inherit the rigged one.
		DecisionMaker.SetRandom(new LastChoice());
		button.Press(Vector3.zero);
		button.Press(Vector3.zero);
		DecisionMaker.SetRandom(new UnityRandom());
		Assert.Equal(0, _mana.FireMana);

		// One fire mana and one more from the talisman.
		_mana.AddFireMana(1);
		// The result is 2, not 3: the two souls that gave shadow mana yield a single bonus between
		// them.
		Assert.Equal(2, _mana.FireMana);
	}
}
