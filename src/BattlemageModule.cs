/*
 * Builds the Battlemage variant of the sorcerer. It sets up no extra visuals, so there is no
 * arcane tracking as the Archmage has. Spell setup adds the shared basics, queues level-up spells
 * per colour, then equips Bash, Explosive Sparks, Poison and Mend as starting spells before
 * FinishAddingSpells. Artifact setup adds the basic artifacts and grants Blood For Power at once,
 * also reporting it to the UI.
 */
using UnityEngine;

public class BattlemageModule : ISorcererSubModule {
    
    // ------------------------------------------------------------------------------------------------------------------------
    public CombatCharacter CreateSorcerer(ISorcererManaSystem manaSystem, CardHand combatCardHand, CardHand worldCardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton) {
        // No card hands are stored, since SetupVisuals uses none.
        return CombatFactory.CreateBattlemage(manaSystem, combatCardHand, combatCardsTab, worldCardsTab, endTurnButton);
    }
    
    // ------------------------------------------------------------------------------------------------------------------------
    public void SetupVisuals(ISorcererGameModuleVisuals visuals, ISorcererManaSystem manaSystem, CombatCharacter combatSorcerer) {
    }
    
    // ------------------------------------------------------------------------------------------------------------------------
    public void SetupSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, WorldMap worldMap, ISorcererManaSystem manaSystem, SoulEater soulEater) {
        
        SubModuleHelper.SetupBasicSpells(levelupSystem, combatSorcerer, picker, pc, worldMap, manaSystem);
        
        SetupLevelupSpells(levelupSystem, combatSorcerer, pc, worldMap);
        
        // Receives the SoulEater because Bash is built with it.
        SetupActiveSpells(levelupSystem, combatSorcerer, picker, pc, manaSystem, soulEater);
        
        levelupSystem.FinishAddingSpells();
    }
    
    // ------------------------------------------------------------------------------------------------------------------------
    private void SetupLevelupSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap)
    {
        // The fire queue receives Fire Spear, Fire Dart and then Fire Whip; Explosive Sparks is a
        // starting spell here instead.
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireSpear(combatSorcerer));		
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireDart(combatSorcerer));
        
        levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreateIceShield(combatSorcerer));
        levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreateIceArmor(combatSorcerer));
        
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireWhip(combatSorcerer));
        
        levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateSummonAkhlut(pc.Formation, pc));
        levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateHeal(combatSorcerer));
    }
    
    // ------------------------------------------------------------------------------------------------------------------------
    private void SetupActiveSpells(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, ISorcererManaSystem manaSystem, SoulEater soulEater) {
        // Bash is a plain combat action and is not registered as a coloured active spell.
        combatSorcerer.AddAction(SorcererSpellFactory.CreateBash(combatSorcerer, soulEater));
        
        // Each coloured starting spell is added both as an action or world spell and as the active
        // spell of its colour: Sparks for fire, Poison for water, Mend for earth.
        ICombatAction sparks = SorcererSpellFactory.CreateExplosiveSparks(combatSorcerer);
        combatSorcerer.AddAction(sparks);
        levelupSystem.AddActiveFireSpell(sparks);
        
        ICombatAction poison = SorcererSpellFactory.CreatePoison(combatSorcerer);
        combatSorcerer.AddAction(poison);
        levelupSystem.AddActiveWaterSpell(poison);
        
        // Mend is a world spell, so it goes to the picker rather than to the combat actions.
        IWorldSpell mend = SorcererSpellFactory.CreateMend(combatSorcerer, pc);
        picker.AddSpell(mend);
        levelupSystem.AddActiveEarthSpell(mend);
        
        // Refreshes the action display once, after all combat actions are in place.
        combatSorcerer.UpdateActionVisuals();
    }
    
    // ------------------------------------------------------------------------------------------------------------------------
    public void SetupArtifacts(SorcererLevelUpSystem levelupSystem, ISorcererManaSystem manaSystem, SoulEater soulEater, SorcererUIManager uiManager, SpellList spellList, CombatCharacter combatSorcerer, NotorietyManager notorietyManager) {
        
        SubModuleHelper.SetupBasicArtifacts(levelupSystem, manaSystem, soulEater, spellList, combatSorcerer, notorietyManager);
        
        IArtifact bloodForPower = SorcererArtifactFactory.CreateBloodForPower(manaSystem);
        // Granted immediately through CheatAddArtifact rather than queued with
        // PrepareArtifactForLevelup as the Archmage does.
        levelupSystem.CheatAddArtifact(bloodForPower);
        // The UI receives the artifact through ArtifactPicked, so it shows it from the start.
        uiManager.ArtifactPicked(bloodForPower);
    }
}
