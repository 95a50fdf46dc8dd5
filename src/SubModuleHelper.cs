/*
 * Registers the sorcerer's starting pool of level-up options with a SorcererLevelUpSystem: five
 * spells per element and fourteen artifacts, each built by a factory and handed over in a fixed
 * order. Spells go through the Prepare method for their element. Combat spells are built against
 * the combat sorcerer, while map and summoning spells take the player character with the world map
 * or its formation. SetupBasicSpells accepts a picker and a mana system that it does not pass on.
 * Each artifact receives the systems it acts on, such as the mana system, soul eater, spell list
 * or combat sorcerer.
 */
using UnityEngine;

public class SubModuleHelper
{
    public static void SetupBasicSpells( SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer,  IWorldSpellPicker picker, PlayerCharacter pc, WorldMap worldMap, ISorcererManaSystem manaSystem )
    {
        SetupFireSpells( levelupSystem, combatSorcerer, pc, worldMap );
        SetupWaterSpells( levelupSystem, combatSorcerer, pc, worldMap );
        SetupEarthSpells( levelupSystem, combatSorcerer, pc, worldMap );
    }

    /// <summary>
    /// Four fire spells act on the combat sorcerer; the imp summon uses the player character and
    /// world map.
    /// </summary>
    static void SetupFireSpells( SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap )
    {
        levelupSystem.PrepareFireSpellForLevelup( SorcererSpellFactory.CreateIncinerate( combatSorcerer ) );
        levelupSystem.PrepareFireSpellForLevelup( SorcererSpellFactory.CreateImbue( combatSorcerer ) );
        levelupSystem.PrepareFireSpellForLevelup( SorcererSpellFactory.CreateCurse( combatSorcerer ) );
        levelupSystem.PrepareFireSpellForLevelup( SorcererSpellFactory.CreateFireBlast( combatSorcerer ) );
        levelupSystem.PrepareFireSpellForLevelup( SorcererSpellFactory.CreateSummonFireImp( pc, worldMap ) );
    }

    /// <summary>
    /// The step spell is the only water spell built on the player character and world map.
    /// </summary>
    static void SetupWaterSpells( SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap )
    {
        levelupSystem.PrepareWaterSpellForLevelup( SorcererSpellFactory.CreateAdrenaline( combatSorcerer ) );
        levelupSystem.PrepareWaterSpellForLevelup( SorcererSpellFactory.CreateIceWall( combatSorcerer ) );
        levelupSystem.PrepareWaterSpellForLevelup( SorcererSpellFactory.CreateSleep( combatSorcerer ) );
        levelupSystem.PrepareWaterSpellForLevelup( SorcererSpellFactory.CreateBless( combatSorcerer ) );
        levelupSystem.PrepareWaterSpellForLevelup( SorcererSpellFactory.CreateStepSpell( pc, worldMap ) );
    }

    /// <summary>
    /// The three summons target the player's formation, Roots uses the world map, and Growth acts
    /// on the combat sorcerer.
    /// </summary>
    static void SetupEarthSpells( SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap )
    {
        levelupSystem.PrepareEarthSpellForLevelup( SorcererSpellFactory.CreateGrowth( combatSorcerer ) );
        levelupSystem.PrepareEarthSpellForLevelup( SorcererSpellFactory.CreateSummonTariaksuq( pc.Formation, pc ) );
        levelupSystem.PrepareEarthSpellForLevelup( SorcererSpellFactory.CreateSummonKigatilik( pc.Formation, pc ) );
        levelupSystem.PrepareEarthSpellForLevelup( SorcererSpellFactory.CreateSummonAtshen( pc.Formation, pc ) );
        levelupSystem.PrepareEarthSpellForLevelup( SorcererSpellFactory.CreateRoots( pc, worldMap ) );
    }

    /// <summary>
    /// Eight artifacts take no arguments. The three affinities get both the mana system and the
    /// soul eater, ReadyToBurn gets only the mana system, and the remaining two get the spell list
    /// or the combat sorcerer.
    /// </summary>
    public static void SetupBasicArtifacts( SorcererLevelUpSystem levelupSystem, ISorcererManaSystem manaSystem, SoulEater soulEater, SpellList spellList, CombatCharacter combatSorcerer, NotorietyManager notorietyManager )
    {
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateEarthAffinity( manaSystem, soulEater ) );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateFireAffinity( manaSystem, soulEater ) );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreatePrepared() );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateReadyToBurn( manaSystem ) );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateTerrifyingLeader() );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateWaterAffinity( manaSystem, soulEater ) );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateSpellAvailability( spellList ) );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateMaxHPIncreaser( combatSorcerer ) );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateChaliceOfUndeath() );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateBloodPact() );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateExtractionCrystals() );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateEndlessPocket() );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateMagicMushrooms() );
        levelupSystem.PrepareArtifactForLevelup( SorcererArtifactFactory.CreateIceRing() );
    }
}
