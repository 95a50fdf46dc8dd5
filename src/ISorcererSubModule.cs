/*
 * Setup for the sorcerer: CreateSorcerer returns a CombatCharacter built from the mana system, the
 * combat and world card hands and tabs, and the end-turn button. The other three methods each take
 * a CombatCharacter, so the one it returns can be passed to visuals, spell and artifact setup
 * along with the shared mana system.
 */
using UnityEngine;

public interface ISorcererSubModule {

    CombatCharacter CreateSorcerer(ISorcererManaSystem manaSystem,
        CardHand        combatCardHand,
        CardHand        worldCardHand,
        Tab             combatCardsTab,
        Tab             worldCardsTab,
        SimpleButton    endTurnButton);

    void SetupVisuals(
        ISorcererGameModuleVisuals visuals,
        ISorcererManaSystem manaSystem,
        CombatCharacter combatSorcerer);

    /// <summary>
    /// Shares the level-up system, mana system and SoulEater with SetupArtifacts, and adds the
    /// spell picker, player character and world map.
    /// </summary>
    void SetupSpells(SorcererLevelUpSystem levelupSystem,
        CombatCharacter     combatSorcerer,
        IWorldSpellPicker   picker,
        PlayerCharacter     pc,
        WorldMap            worldMap,
        ISorcererManaSystem manaSystem,
        SoulEater           soulEater);

    /// <summary>
    /// Adds the UI manager, spell list and notoriety manager to the inputs it shares with
    /// SetupSpells.
    /// </summary>
    void SetupArtifacts(SorcererLevelUpSystem levelupSystem,
        ISorcererManaSystem    manaSystem,
        SoulEater              soulEater,
        SorcererUIManager      uiManager,
        SpellList              spellList,
        CombatCharacter        combatSorcerer,
        NotorietyManager       notorietyManager);
}
