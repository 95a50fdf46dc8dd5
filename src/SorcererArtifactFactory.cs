/// <summary>
/// Builds each artifact by pairing one concrete effect class with fixed numbers, a display name and
/// a second identifier string, returning a new instance on every call. Some methods receive the
/// systems their effect needs as parameters, and several need none. CreateEndlessPocket,
/// CreateMagicMushrooms and CreateIceRing instead read the public static fields. Those fields
/// therefore act as shared wiring that must be assigned before these three methods are called.
/// </summary>
public class SorcererArtifactFactory {
	/// <summary>
	/// Read only by CreateEndlessPocket, CreateMagicMushrooms and CreateIceRing, at the moment they
	/// are called; a field left unassigned stays null and is passed on as null.
	/// </summary>
	public static InfluenceManager _influenceManager;
	public static CardHand _combatCardHand;
	public static CardHand _worldCardHand;
	public static SorcererManaSystem _manaSystem;
	public static SpellList _spellList;
	
	public static IArtifact CreateFireAffinity (ISorcererManaSystem manaSystem, SoulEater soulEater)
	{
		// The three leading integers are 1, 0, 0 here; the Earth and Water methods below use the
		// same constructor with the single 1 moved to the second and third position, so only that
		// position and the names differ.
		return new IncreaseManaGenerationEffect(1, 0, 0, manaSystem, soulEater, "Talisman of Fire", "TalismanOfFire");
	}

	public static IArtifact CreateEarthAffinity(ISorcererManaSystem manaSystem, SoulEater soulEater)
	{
		return new IncreaseManaGenerationEffect(0, 1, 0, manaSystem, soulEater, "Evergrowing Branch", "EvergrowingBranch");
	}
	public static IArtifact CreateWaterAffinity(ISorcererManaSystem manaSystem, SoulEater soulEater)
	{
		return new IncreaseManaGenerationEffect(0, 0, 1, manaSystem, soulEater, "Frozen Vial", "FrozenVial");
	}
	public static IArtifact CreateReadyToBurn(ISorcererManaSystem manaSystem)
	{
		return new IncreaseManaWhenEnteringCombatEffect(manaSystem, 2, 0, 0, "Ember Pouch", "EmberPouch");
	}
	public static IArtifact CreateTerrifyingLeader()
	{
		return new AllyStrengthIncreasingEffect(1, "Tildon's Terrifying Mask", "TerrifyingMask");
	}
	public static IArtifact CreateBloodForPower(ISorcererManaSystem manaSystem)
	{
		return new SorcererDamageManaEffect (manaSystem, 1, "Rod of Blood", "RodOfBlood");
	}
	public static IArtifact CreatePrepared()
	{
		return new IncreaseAllyBlockWhenEnteringCombat(1, "Spectral Hound", "SpectralHound");
	}
	public static IArtifact CreateSpellAvailability(SpellList spellList)
	{
		return new IncreaseSpellListAvailability(spellList, 5, "Scroll of Terrible Truths", "ScrollOfTerribleTruths");
	}
	public static IArtifact CreateMaxHPIncreaser(CombatCharacter cc)
	{
		return new IncreaseMaxHP(cc, 5, "Sapphire Cloak", "SapphireCloak");
	}
	public static IArtifact CreateChaliceOfUndeath()
	{
		return new SummonUnitWhenExitingCombatEffect(CombatFactory.CombatCharacterType.Zombie, "Chalice of Undeath", "ChaliceOfUndeath");
	}
	public static IArtifact CreateBloodPact()
	{
		return new GainHealthWhenAllyDiesEffect(2, "Blood Pact", "BloodPact");
	}
	public static IArtifact CreateCharmingBoots(NotorietyManager notorietyManager)
	{
		return new ChangeNotorietyPerTurnEffect(notorietyManager, -2, "Charming Boots", "CharmingBoots");
	}
	public static IArtifact CreateExtractionCrystals()
	{
		return new IncreaseSoulsPerEvent(5, "Extraction Crystals", "ExtractionCrystal");
	}
	public static IArtifact CreateEndlessPocket()
	{
		return new SetMinGoldArtifact (_influenceManager, 50, "Endless Pocket", "EndlessPocket");
	}
	public static IArtifact CreateMagicMushrooms()
	{
		return new GainEarthManaForSpellsCastArtifact(_manaSystem, _combatCardHand, _worldCardHand, 2, "Magic Mushrooms", "MagicMushrooms");
	}
	public static IArtifact CreateIceRing()
	{
		// Uses the static _spellList rather than a parameter as CreateSpellAvailability does, so
		// it gets whichever list was assigned to the field most recently.
		return new GainIceManaOnGainSpell (_manaSystem, _spellList, 15, "Ice Ring", "IceRing");
	}
}
