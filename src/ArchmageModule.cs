/*
 * Builds the Archmage variant of the sorcerer and registers its spells and artifacts.
 * CreateSorcerer must run before SetupVisuals, because it stores the world card hand that the
 * ArcaneManager created there subscribes to. SetupSpells first adds the shared basic spells, then
 * queues the spells that unlock on level-up, then equips the starting spells, and finally calls
 * FinishAddingSpells. Starting spells are split between combat actions on the sorcerer and world
 * spells in the picker, and some are also registered with the level-up system under a colour.
 */
using UnityEngine;

public class ArchmageModule : ISorcererSubModule {
	
	CardHand _combatCardHand;
	/// <summary>
	/// Needed in SetupVisuals so that arcane is gained whenever a world card action is picked.
	/// </summary>
	CardHand _worldCardHand;

	// ------------------------------------------------------------------------------------------------------------------------
	public CombatCharacter CreateSorcerer(ISorcererManaSystem manaSystem, CardHand combatCardHand, CardHand worldCardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton) {
		_combatCardHand = combatCardHand;
		_worldCardHand = worldCardHand;
		return CombatFactory.CreateArchmage(manaSystem, combatCardHand, combatCardsTab, worldCardsTab, endTurnButton);
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	public void SetupVisuals(ISorcererGameModuleVisuals visuals, ISorcererManaSystem manaSystem, CombatCharacter combatSorcerer) {
		// The ArcaneManager is not stored here. It stays reachable through the event subscriptions
		// it makes on the sorcerer and the card hand, and through FactoryRegistrationManager.
		new ArcaneManager(combatSorcerer, _worldCardHand, visuals.CreateArcaneVisuals());
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	public void SetupSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, WorldMap worldMap, ISorcererManaSystem manaSystem, SoulEater soulEater) {
		
		SubModuleHelper.SetupBasicSpells(levelupSystem, combatSorcerer, picker, pc, worldMap, manaSystem);
		
		SetupLevelupSpells(levelupSystem, combatSorcerer, pc, worldMap);
		
		SetupActiveSpells(levelupSystem, combatSorcerer, picker, pc, manaSystem, worldMap);
		
		// Called last, after the basic, level-up and active spells have all been added.
		levelupSystem.FinishAddingSpells();
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	private void SetupLevelupSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap)
	{
		// The fire queue receives Explosive Sparks and Fire Spear here and Fire Whip after the
		// water pair, in that order.
		levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateExplosiveSparks(combatSorcerer));
		levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireSpear(combatSorcerer));		
		
		levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreatePoison(combatSorcerer));
		levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreateIceArmor(combatSorcerer));
		
		levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireWhip(combatSorcerer));
		
		// The summon is built from the player's map formation, not from the combat sorcerer.
		levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateSummonAkhlut(pc.Formation, pc));
		levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateHeal(combatSorcerer));
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	private void SetupActiveSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, ISorcererManaSystem manaSystem, WorldMap worldMap)
	{
		// World Spells
		picker.AddSpell(SorcererSpellFactory.CreateCleanse(combatSorcerer, pc));
		// The air elemental uses the combat sorcerer's formation, while the Keelut summon below
		// uses the player's formation.
		picker.AddSpell(SorcererSpellFactory.CreateSummonAirElemental(combatSorcerer.Formation, pc));
		
		// Combat Spells
		combatSorcerer.AddAction(SorcererSpellFactory.CreateFocus(combatSorcerer));
		combatSorcerer.AddAction(SorcererSpellFactory.CreateArcaneSpear(combatSorcerer));
		combatSorcerer.AddAction(SorcererSpellFactory.CreateArcaneWall(combatSorcerer));
		
		SetupFireDart(levelupSystem, combatSorcerer);
		SetupIceShield(levelupSystem, combatSorcerer);
		SetupSummonKeelut(levelupSystem, picker, pc);
		
		// Refreshes the action display once, after every combat action above has been added.
		combatSorcerer.UpdateActionVisuals();
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	private void SetupFireDart(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer) {
		// The same instance goes into the combat actions and into the level-up system as the
		// active fire spell.
		ICombatAction fireDart = SorcererSpellFactory.CreateFireDart(combatSorcerer);
		combatSorcerer.AddAction(fireDart);
		levelupSystem.AddActiveFireSpell(fireDart);
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	private void SetupIceShield(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer) {
		// The same instance serves as a combat action and as the active water spell.
		ICombatAction iceShield = SorcererSpellFactory.CreateIceShield(combatSorcerer);
		combatSorcerer.AddAction(iceShield);
		levelupSystem.AddActiveWaterSpell(iceShield);
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	private void SetupSummonKeelut(SorcererLevelUpSystem levelupSystem, IWorldSpellPicker picker, PlayerCharacter pc) {
		// A world spell, so it goes to the picker rather than the combat actions, and it also
		// becomes the active earth spell.
		IWorldSpell summonKeelut = SorcererSpellFactory.CreateSummonKeelut(pc.Formation, pc);
		picker.AddSpell(summonKeelut);
		levelupSystem.AddActiveEarthSpell(summonKeelut);
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	public void SetupArtifacts(SorcererLevelUpSystem levelupSystem, ISorcererManaSystem manaSystem, SoulEater soulEater, SorcererUIManager uiManager, SpellList spellList, CombatCharacter combatSorcerer, NotorietyManager notorietyManager) {

        // Adds the basic artifacts first, then queues Blood For Power for level-up. The Battlemage
        // instead grants it at once.
        SubModuleHelper.SetupBasicArtifacts(levelupSystem, manaSystem, soulEater, spellList, combatSorcerer, notorietyManager);
		
        levelupSystem.PrepareArtifactForLevelup(SorcererArtifactFactory.CreateBloodForPower(manaSystem));
	}
}
