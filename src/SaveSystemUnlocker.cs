/*
 * Turns game progress into saved unlocks. Each notoriety increase unlocks the character tied to
 * the tier just reached, winning unlocks Illusionist, and beginning a game marks the tutorial
 * finished.
 */
using UnityEngine;

public class SaveSystemUnlocker
{
    NotorietyManager _notorietyManager;

    public SaveSystemUnlocker(NotorietyManager notorietyManager)
    {
        _notorietyManager = notorietyManager;
        _notorietyManager.NotorietyIncreasedEvent += NotorietyIncreased;
    }

    /// <summary>
    /// The event subscription made in the constructor is removed only here.
    /// </summary>
    ~SaveSystemUnlocker()
    {
        _notorietyManager.NotorietyIncreasedEvent -= NotorietyIncreased;
    }

    void NotorietyIncreased()
    {
        // Tiers with no branch, such as any below Medium, unlock nothing, and reaching a tier
        // again writes the same flag again.
        if(_notorietyManager.Notoriety == CombatEncounterData.EncounterDifficulty.Medium)
        {
            SaveSystem.UnlockCharacter(Game.CharacterType.Battlemage);
        }
        else if(_notorietyManager.Notoriety == CombatEncounterData.EncounterDifficulty.High)
        {
            SaveSystem.UnlockCharacter(Game.CharacterType.Psychomancer);
        }
        else if(_notorietyManager.Notoriety == CombatEncounterData.EncounterDifficulty.Extreme)
        {
            SaveSystem.UnlockCharacter(Game.CharacterType.Archmage);
        }
    }

    public void GameWon()
    {
        SaveSystem.UnlockCharacter(Game.CharacterType.Illusionist);
    }

    public void GameBegan()
    {
        SaveSystem.SetTutorialFinished();
    }
}
