/*
 * Sets up the Psychomancer variant of the sorcerer: it builds the combat character, attaches a
 * psychometer fed by the mana system, registers starting and level-up spells, and adds its
 * artifacts. SorcererGameModule calls these hooks in order. CreateSorcerer runs at construction
 * and SetupVisuals after the visuals are initialised. SetupSpells and SetupArtifacts run when the
 * game begins.
 */
using UnityEngine;

public class PsychomancerModule : ISorcererSubModule
{
	public CombatCharacter CreateSorcerer(ISorcererManaSystem manaSystem, CardHand combatCardHand, CardHand worldCardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton) {
		return CombatFactory.CreatePsychomancer(manaSystem, combatCardHand, combatCardsTab, worldCardsTab, endTurnButton);
	}

	public void SetupVisuals(ISorcererGameModuleVisuals visuals, ISorcererManaSystem manaSystem, CombatCharacter combatSorcerer) {
		// The psychometer turns on mana overspending and subscribes to the mana system, so it must
		// be created once the mana system exists.
		PsychometerManager psychometerManager = new PsychometerManager(manaSystem, combatSorcerer);
		visuals.SetupPsychometer(psychometerManager);
	}

	public void SetupSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, WorldMap worldMap, ISorcererManaSystem manaSystem, SoulEater soulEater) {
		SubModuleHelper.SetupBasicSpells(levelupSystem, combatSorcerer, picker, pc, worldMap, manaSystem);
		SetupLevelupSpells(levelupSystem, combatSorcerer, pc, worldMap);
		SetupActiveSpells(levelupSystem, combatSorcerer, picker, pc, manaSystem, worldMap);

		// Called only after basic, level-up and active spells are all registered.
		levelupSystem.FinishAddingSpells();
	}

	private void SetupLevelupSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap) {
		// These spells are only queued as later level-up choices; the sorcerer does not have them
		// yet.
		levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateExplosiveSparks(combatSorcerer));
		levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireDart(combatSorcerer));
		levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreatePoison(combatSorcerer));
		levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreateIceShield(combatSorcerer));
		levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireWhip(combatSorcerer));
		levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateSummonKeelut(pc.Formation, pc));
	}

	private void SetupActiveSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, ISorcererManaSystem manaSystem, WorldMap worldMap) {
		// Combat spells go onto the combat character and world spells into the picker. Each
		// elemental spell is also registered with the level-up system as an active spell of its
		// element.
		combatSorcerer.AddAction(SorcererSpellFactory.CreateMagicArmor(combatSorcerer));

		ICombatAction fireWhip = SorcererSpellFactory.CreateFireWhip(combatSorcerer);
		combatSorcerer.AddAction(fireWhip);
		levelupSystem.AddActiveFireSpell(fireWhip);

		ICombatAction iceArmor = SorcererSpellFactory.CreateIceArmor(combatSorcerer);
		combatSorcerer.AddAction(iceArmor);
		levelupSystem.AddActiveWaterSpell(iceArmor);

		IWorldSpell summonAkhlut = SorcererSpellFactory.CreateSummonAkhlut(pc.Formation, pc);
		picker.AddSpell(summonAkhlut);
		levelupSystem.AddActiveEarthSpell(summonAkhlut);

		// Refreshes once, after every action has been added.
		combatSorcerer.UpdateActionVisuals();
	}

	public void SetupArtifacts(SorcererLevelUpSystem levelupSystem, ISorcererManaSystem manaSystem, SoulEater soulEater, SorcererUIManager uiManager, SpellList spellList, CombatCharacter combatSorcerer, NotorietyManager notorietyManager) {
		SubModuleHelper.SetupBasicArtifacts(levelupSystem, manaSystem, soulEater, spellList, combatSorcerer, notorietyManager);
		// The shared artifacts are set up first; the Psychomancer then adds one more to the
		// level-up pool.
		levelupSystem.PrepareArtifactForLevelup(SorcererArtifactFactory.CreateBloodForPower(manaSystem));
	}
}
