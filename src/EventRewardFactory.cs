/*
 * Creates event reward objects. Each factory method hands a reward the game systems it acts on,
 * taken from public static fields that are assigned from outside this class. Field values are read
 * when the reward is created, so the fields must be set before any rewards are made. The ally,
 * heal and unit-removal rewards read _playerCharacter.Formation at creation time, so
 * _playerCharacter must be set for them. The encounter rewards use EnemyEncounterManager.Instance
 * instead of a field.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventRewardFactory : MonoBehaviour 
{
    static public SorcererManaSystem _manaSystem;
    static public SorcererLevelUpSystem _levelUpSystem;
    static public MapCharacter _playerCharacter;
    static public InfluenceManager _influenceManager;
    static public NotorietyManager _notorietyManager;
    static public CapturedManager _capturedManager;
    static public RandomEncounterGenerator _randomEncounterGenerator;
    static public CombatCharacter _sorcerer;
    static public StoryEventVariables _variables;
    /// <summary>
    /// The bonus added to every soul reward; as a static int it is 0 until assigned.
    /// </summary>
    static public int _extraSoulsPerEvent;

    /// <summary>
    /// Stays null until assigned, so a soul reward created before then receives null.
    /// </summary>
    static public SoulEater _soulEater = null; 

    public static EventSoulReward CreateEventSoulReward (int numSouls)
    {
        // The bonus is folded in at creation time, so numSouls 3 with _extraSoulsPerEvent 2 gives
        // a reward of 5.
        return new EventSoulReward (numSouls + _extraSoulsPerEvent, _soulEater);
    }

    /// <summary>
    /// The three fixed-element helpers place the amount in a different one of three positions and
    /// pass zeros in the others: Fire first, Earth second, Water third.
    /// </summary>
    public static EventManaReward CreateEventFireManaReward (int mana)
    {
        return new EventManaReward (mana, 0, 0, _manaSystem);
    }

    public static EventManaReward CreateEventEarthManaReward (int mana)
    {
        return new EventManaReward (0, mana, 0, _manaSystem);
    }

    public static EventManaReward CreateEventWaterManaReward (int mana)
    {
        return new EventManaReward (0, 0, mana, _manaSystem);
    }

    public static EventRandomManaReward CreateEventRandomManaReward (int mana)
    {
        // Only the total amount is passed here; no position is chosen, unlike the fixed-element
        // helpers.
        return new EventRandomManaReward (mana, _manaSystem);
    }

    public static EventEncounterReward CreateEventEncounterReward (GameObject encounterDataGo)
    {
        // The encounter data GameObject is passed along with the shared encounter manager and the
        // current player character.
        return new EventEncounterReward (encounterDataGo, EnemyEncounterManager.Instance, _playerCharacter);
    }

    public static EventEventReward CreateEventEventReward (EventData eventData)
    {
        return new EventEventReward (eventData);
    }

    public static EventRandomEncounterReward CreateEventRandomEncounterReward (CombatEncounterData.EncounterDifficulty difficulty,
                                                                               EnemyAffiliation enemyType)
    {
        // The random encounter reward also takes the generator, the enemy affiliation and the
        // notoriety manager, on top of what the fixed encounter reward receives.
        return new EventRandomEncounterReward (difficulty, EnemyEncounterManager.Instance, 
                                               _playerCharacter, _randomEncounterGenerator, enemyType,
                                               _notorietyManager);
    }

    public static EventRandomEncounterAndFixedEncounterReward CreateRandomEncounterAndFixedEncounterReward (CombatEncounterData.EncounterDifficulty difficulty,
                                                                                                          GameObject encounterDataGo,
                                                                                                          EnemyAffiliation enemyType)
    {
        // Takes both the random and the fixed encounter inputs in one reward, with the same shared
        // systems as the two rewards above.
        return new EventRandomEncounterAndFixedEncounterReward (difficulty, EnemyEncounterManager.Instance, 
                                               _playerCharacter, encounterDataGo, _randomEncounterGenerator, enemyType,
                                               _notorietyManager);
    }

    public static EventSpellReward CreateEventSpellReward (int numSpells)
    {
        // The spell and artifact rewards both act through _levelUpSystem and differ only in their
        // reward type.
        return new EventSpellReward (numSpells, _levelUpSystem);
    }

    public static EventArtifactReward CreateEventArtifactReward (int numArtifacts)
    {
        return new EventArtifactReward (numArtifacts, _levelUpSystem);
    }

    public static EventInfluenceReward CreateEventInfluenceReward (int reward)
    {
        return new EventInfluenceReward (_influenceManager, reward);
    }

    public static EventAllyReward CreateEventAllyReward (CombatFactory.CombatCharacterType type, bool forceAffordable)
    {
        // forceAffordable is passed through unchanged with the player's current formation.
        return new EventAllyReward (_playerCharacter.Formation, type, forceAffordable);
    }

    public static EventHealReward CreateEventHealReward ()
    {
        return new EventHealReward (_playerCharacter.Formation);
    }

    public static EventNotorietyReward CreateEventNotorietyReward (int notorietyIncrement)
    {
        return new EventNotorietyReward (_notorietyManager, notorietyIncrement);
    }

    public static EventNotorietyPerTurnReward CreateEventNotorietyPerTurnReward (int notorietyPerTurnDelta)
    {
        return new EventNotorietyPerTurnReward (_notorietyManager, notorietyPerTurnDelta);
    }

    public static EventGoldPerTurnReward CreateEventGoldPerTurnReward (int goldPerTurnDelta)
    {
        return new EventGoldPerTurnReward (_influenceManager, goldPerTurnDelta);
    }

    public static EventGoldReward CreateEventGoldReward (int gold)
    {
        return new EventGoldReward (_influenceManager, gold);
    }

    public static EventLocationStateChangeReward CreateEventLocationStateChangeReward (LocationStatus.LocationState state)
    {
        // The requested location state is paired with _capturedManager.
        return new EventLocationStateChangeReward (state, _capturedManager);
    }

    public static WinGameReward CreateWinGameReward ()
    {
        // This reward is the only one here that takes no dependencies.
        return new WinGameReward ();
    }

    public static EventDamageSelfReward CreateEventDamageSelfReward (int damage)
    {
        // The damage applies to the _sorcerer combat character that is set at creation time.
        return new EventDamageSelfReward (damage, _sorcerer);
    }

    public static EventStoryVariableReward CreateEventStoryVariableReward (string variableName, float value)
    {
        // The variable name and value are stored together with the shared _variables.
        return new EventStoryVariableReward (variableName, value, _variables);
    }

    public static EventRemoveUnitReward CreateEventRemoveUnitReward (CombatFactory.CombatCharacterType type)
    {
        return new EventRemoveUnitReward (type, _playerCharacter.Formation);
    }

    public static EventManaTransfer CreateEventManaTransfer (EventManaTransfer.ManaType pullType, EventManaTransfer.ManaType pushType)
    {
        return new EventManaTransfer (pullType, pushType, _manaSystem);
    }

    public static EventRandomReward CreateEventRandomReward (List <IReward> rewards)
    {
        // The given reward list is wrapped into a single reward.
        return new EventRandomReward (rewards);
    }
    
    public static EventSpawnMapCharacterWithEventReward CreateEventSpawnMapCharacterWithEventReward (EventData eventData, CombatFactory.CombatCharacterType visuals)
    {
        // The character type is passed as the visuals argument along with the event data.
        return new EventSpawnMapCharacterWithEventReward (eventData, visuals);
    }
}
